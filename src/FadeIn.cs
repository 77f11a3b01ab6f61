using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Removes itself once the canvas group's alpha reaches 1, or on its first Update, with the sprite's
/// and image's colours restored, when no canvas group is set.
/// </summary>
public class FadeIn : MonoBehaviour {

	public CanvasGroup _canvasGroup;
	public SpriteRenderer _spriteRenderer;
	public Image _image;
	private Color _originalColor;
	public float fadespeed = 3.0f;


	// Use this for initialization
	void Start () {
		// The sprite starts at 0.1 alpha and the image at 0. If both are set, _originalColor ends
		// up holding the image's colour.
		if (_spriteRenderer != null) {
			_originalColor = _spriteRenderer.color;
			_spriteRenderer.color = new Color (_originalColor.r, _originalColor.g, _originalColor.b, 0.1f);
		}
		if (_image != null) {
			_originalColor = _image.color;
			_image.color = new Color (_originalColor.r, _originalColor.g, _originalColor.b, 0.0f);
			Debug.Log ("alpha " + _image.color.a);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_canvasGroup != null && _canvasGroup.alpha < 1.0f) {
			_canvasGroup.alpha = Mathf.Lerp (0.0f, 1.0f, _canvasGroup.alpha + fadespeed * Time.deltaTime);
		} else {
			fadeIn ();
			if (_canvasGroup != null) {
				_canvasGroup.alpha = 1.0f;
			}
			removeScript ();
		}
	}
	private void fadeIn()
	{
		if (_spriteRenderer != null) {
			_spriteRenderer.color = Color.Lerp (_spriteRenderer.color, _originalColor, fadespeed);
		}
		if (_canvasGroup != null) {
			_canvasGroup.alpha = Mathf.Lerp (0.0f, 1.0f, fadespeed * Time.deltaTime);
		}
		if (_image != null) {
			_image.color = Color.Lerp (_image.color, _originalColor, fadespeed);
		}
	}
	private void removeScript()
	{
		Destroy (this.gameObject.GetComponent<FadeIn> ());
	}
}
