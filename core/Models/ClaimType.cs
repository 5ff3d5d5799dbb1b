namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A kind of claim a member may search for or make, such as extras or hospital.</summary>
    public class ClaimType : ISelectableItem
    {
        /// <summary>"Anc", "Med" or "Hos".</summary>
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
