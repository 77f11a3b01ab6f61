// Stand-in for TextMesh Pro: a text label.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
		public string text = "";
	}
}
