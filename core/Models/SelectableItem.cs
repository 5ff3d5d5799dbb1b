namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A picker entry that is just its text, such as a state code.</summary>
    public class SelectableItem : ISelectableItem
    {
        public string Name { get; set; }
    }
}
