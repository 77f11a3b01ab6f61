// Stand-in for the UI Extensions plug-in: a paged horizontal snap scroller and a long-press trigger.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	/// <summary>Pages are the children of its content, its first child; only the current page is in view.
	/// Its next and previous buttons turn a page.</summary>
	public class HorizontalScrollSnap : MonoBehaviour
	{
		int _currentScreen;
		public GameObject NextButton, PrevButton;

		void Start()
		{
			NextButton.GetComponent<Button>().onClick.AddListener(() => setCurrentScreen(_currentScreen + 1));
			PrevButton.GetComponent<Button>().onClick.AddListener(() => setCurrentScreen(_currentScreen - 1));
		}

		public int CurrentScreen() { return _currentScreen; }

		public void setCurrentScreen(int screenIndex)
		{
			Transform content = transform.GetChild(0);
			_currentScreen = (int)Mathf.Clamp(screenIndex, 0, Mathf.Max(content.childCount - 1, 0));
			for (int i = 0; i < content.childCount; i++) content.GetChild(i).gameObject.SetActive(i == _currentScreen);
		}

		public void updateLayout() { setCurrentScreen(_currentScreen); }
	}

	public class LongPressEventTrigger : MonoBehaviour
	{
		public UnityEvent onLongPress = new UnityEvent();
	}
}
