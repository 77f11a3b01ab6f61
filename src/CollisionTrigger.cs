/*
 * Shows an image and a text object and sets _changeCategory while any 2D trigger collider overlaps
 * this object, and hides them once the last one leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionTrigger : MonoBehaviour {
	public GameObject _text;
	public Image _image;
	public bool _changeCategory;
	private int _overlapCount;
	// Use this for initialization
	void Start () {
		_image = transform.GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		_overlapCount++;
		_image.enabled = true;
		_text.SetActive (true);
		_changeCategory = true;
	}
	private void OnTriggerExit2D(Collider2D other)
	{
		// Overlaps are counted, so with two colliders inside, the first exit leaves the count at 1
		// and everything stays shown.
		if (--_overlapCount > 0)
			return;
		_image.enabled = false;
		_text.SetActive (false);
		_changeCategory = false;
	}
	private void OnTriggerStay2D(Collider2D other)
	{
		
	}

	void OnCollisionEnter2D(Collision2D collision){
	}
}
