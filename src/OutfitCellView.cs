using UnityEngine;
using UnityEngine.UI;

using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class OutfitCellView : EnhancedScrollerCellView
{
	public Image _imageToDisplay;
	
	/// <summary>
	/// Value by which part to represent.  1 for head.  2 for body.  3 for outfit.
	/// </summary>
	public int _rollID;

	/// <summary>
	/// Sorry for the weird notation.  I added it so anyone looking for this would find it.  Worst naming ever.  Anyway
	/// this holds the place in the scroller list of the part in our data/collection set.
	/// </summary>
	public int _collectionId;

	/// <summary>
	/// Gets the index of the data.
	/// </summary>
	/// <value>The index of the data.</value>
    public int DataIndex { get; private set; }
    
    /// <summary>
    /// Shows the part's sprite and stores which part and collection slot it holds.
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetData(CellData data)
    {
		_imageToDisplay.sprite = Resources.Load<Sprite>(data.spritePath);
		_rollID = data.rollID;
		_collectionId = data.collectionId;
		
    }//end of SetData
}//end of OutfitCellView
