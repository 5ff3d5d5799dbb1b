namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A service a member may claim for.</summary>
    public class ClaimableItem
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
