using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A link on the privacy panel or a terms page: a click asks Main to open link _linkId behind the parental gate.
/// </summary>
public class LinkButton : MonoBehaviour {
	public int _linkId;

	void Start () {
		GetComponent<Button> ().onClick.AddListener (onLinkClicked);
	}

	public void onLinkClicked () {
		Main.getInstnace ().linkClicked (_linkId, CanvasReference._canvas);
	}
}
