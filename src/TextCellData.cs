using UnityEngine;

public class TextCellData {

	public int rollID;
	public int collectionId;
	public string textToDisplay;
	private bool _selected;

    /// <summary>
    /// Allows the cell view to be notified of changes to the Selected property.
    /// </summary>
    public SelectedChangedDelegate selectedChanged;

    public TextCellData(TextCellData dataToCopy) {
        rollID = dataToCopy.rollID;
        collectionId = dataToCopy.collectionId;
        textToDisplay = dataToCopy.textToDisplay;
        _selected = dataToCopy.Selected;
        // The copy is not bound to the original's cell view.
        selectedChanged = null;
    }

    public TextCellData() {

    }
 
    public bool Selected
    {
        set { 
			// Notifies only on an actual change, so setting the same value does not recolor the
			// cell.
			if (_selected != value) {
				_selected = value;
 
				// notify the cell view that the selected status has changed
				if (selectedChanged != null)
					selectedChanged(_selected);
			}
		}
        get { return _selected; }
    }
}
