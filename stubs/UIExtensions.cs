// Stand-in for the UI Extensions plug-in: a paged horizontal snap scroller and a long-press trigger.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	/// <summary>Pages are the children of its content, its first child.</summary>
	public class HorizontalScrollSnap : MonoBehaviour
	{
		int _currentScreen;

		int pageCount { get { return transform.GetChild(0).childCount; } }

		public int CurrentScreen() { return _currentScreen; }

		public void setCurrentScreen(int screenIndex)
		{
			_currentScreen = (int)Mathf.Clamp(screenIndex, 0, pageCount - 1);
		}

		public void updateLayout() { setCurrentScreen(_currentScreen); }
	}

	public class LongPressEventTrigger : MonoBehaviour
	{
		public UnityEvent onLongPress = new UnityEvent();
	}
}
