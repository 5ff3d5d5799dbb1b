namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A plain choice in a list, known by its name.</summary>
    public class SelectableItem : ISelectableItem
    {
        public string Name { get; set; }
    }
}
