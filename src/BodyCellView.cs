/// <summary>
/// Body reel cell: an OutfitCellView with no members of its own.
/// </summary>
public class BodyCellView : OutfitCellView
{
}
