/*
 * Colours a button's label while it is pressed: pointer down sets the highlight and arms
 * _updateOnEnter, and pointer up restores the original colour and disarms it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ButtonTextHighlight : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler, IPointerExitHandler, IPointerEnterHandler 
{ 
	public Text _textToHighlight;
	public Color _originalColor;
	public Color _highLightColor;
	public bool _changeColor = false;



	/// <summary>
	/// While a press is held, exit and enter swap the colour so the label shows whether the pointer
	/// is still over the button.
	/// </summary>
	private bool _updateOnEnter = false;

	public void OnPointerDown(PointerEventData data)
	{

		_textToHighlight.color = _highLightColor;
		_updateOnEnter = true;
		
	}
	public void OnPointerUp(PointerEventData data)
	{

		_textToHighlight.color = _originalColor;
		_updateOnEnter = false;
		
	}

	public void OnPointerExit(PointerEventData eventData)
	{

		if(_updateOnEnter)
			_textToHighlight.color = _originalColor;
	}
	public void OnPointerEnter(PointerEventData eventData)
	{

		if(_updateOnEnter)
			_textToHighlight.color = _highLightColor;

	}

}
