/// <summary>
/// One reel cell: the sprite of the part and where it comes from.
/// </summary>
public class CellData {

	public string spritePath;
	public int rollID;
	public int collectionId;
	public int mainId;
}

public delegate void SelectedChangedDelegate(bool val);
