public class HairCellView : OutfitCellView
{
}
