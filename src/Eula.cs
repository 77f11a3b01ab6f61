using UnityEngine;

public class Eula : MonoBehaviour {
	public GameObject[] _pages;
	public GameObject[] _textContainers;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Each text container follows the page with the same index every frame, so _textContainers
		// needs at least _pages.Length entries.
		for (int i = 0; i < _pages.Length; i++) {
			_textContainers [i].transform.position = new Vector3 (_pages[i].transform.position.x,_pages[i].transform.position.y,_pages [i].transform.position.z);
		}
	}
	public void onLinkClick()
	{
		Debug.Log ("link clicked");
	}
}
