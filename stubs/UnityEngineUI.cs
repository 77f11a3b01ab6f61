// Stand-in for the engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the
// widgets, events and pointer interfaces that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase copy();
	}

	public class UnityEvent : UnityEventBase
	{
		List<Action> _listeners = new List<Action>();
		public void AddListener(Action call) { _listeners.Add(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }
		public void Invoke() { foreach (Action a in _listeners.ToArray()) a(); }
		internal override UnityEventBase copy() { var e = (UnityEvent)MemberwiseClone(); e._listeners = new List<Action>(_listeners); return e; }
	}

	public class UnityEvent<T> : UnityEventBase
	{
		List<Action<T>> _listeners = new List<Action<T>>();
		public void AddListener(Action<T> call) { _listeners.Add(call); }
		public void Invoke(T value) { foreach (Action<T> a in _listeners.ToArray()) a(value); }
		internal override UnityEventBase copy() { var e = (UnityEvent<T>)MemberwiseClone(); e._listeners = new List<Action<T>>(_listeners); return e; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		/// <summary>
		/// This stub always has an EventSystem here, unlike Unity, where EventSystem.current is
		/// null until an EventSystem is enabled in the scene.
		/// </summary>
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}

	public class PointerEventData { }
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Behaviour
	{
		public class SliderEvent : UnityEvent<float> { }
		float _value;
		public SliderEvent onValueChanged = new SliderEvent();
		/// <summary>
		/// Unity clamps the value to the slider's minimum and maximum (0 to 1 by default), but this
		/// stub stores any float as given.
		/// </summary>
		public float value { get { return _value; } set { if (_value != value) { _value = value; onValueChanged.Invoke(value); } } }
	}

	public class InputField : Behaviour
	{
		public class OnChangeEvent : UnityEvent<string> { }
		string _text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public string text { get { return _text; } set { value = value ?? ""; if (_text != value) { _text = value; onValueChanged.Invoke(value); } } }
	}

	public class ScrollRect : Behaviour { }
}
