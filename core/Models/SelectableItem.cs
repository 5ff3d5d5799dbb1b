namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A plain entry of a pick list, known by its text.</summary>
    public class SelectableItem : ISelectableItem
    {
        public string Name { get; set; }
    }
}
