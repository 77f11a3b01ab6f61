using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
 
/// <summary>
/// A tappable filter entry. Binding takes over the data's selectedChanged, so only the last bound
/// view recolors on changes.
/// </summary>
public class TextCellView : EnhancedScrollerCellView
{
    public Text _textToDisplay;
	public int _rollID;
	public int _collectionId;
    
    public int DataIndex { get; private set; }
 
    /// <summary>
    /// This will set up our cell based on our data.  This is called from the controller in GetCellView().
    /// </summary>
    /// <param name="data">The data representing this cell.</param>
    public void SetData(TextCellData data)
    {
        // set the text of the cell to the value of the text data
        _textToDisplay.text = data.textToDisplay;

		_rollID = data.rollID;

		_collectionId = data.collectionId;

        // notify the data when the selection changes
        data.selectedChanged = SelectedChanged;
        // Applies the current state right away, since a recycled cell still shows the colour of
        // its previous data.
        SelectedChanged(data.Selected);
    }
 
    /// <summary>
    /// This method responds to the data Selected value changing
    /// </summary>
    private void SelectedChanged(bool selected)
    {
        // if the cell is selected, then display a highlight color
        // otherwise display the normal text color
        if (selected)
			_textToDisplay.color = new Color(0.9f,0.3f,0.4f);
		else 
            _textToDisplay.color = new Color(0.7f,0.7f,0.7f);
    }
}
