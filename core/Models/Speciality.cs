namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A kind of extras service a benefit limit covers, such as dental.</summary>
    public class BenefitLimitSpeciality
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }

    /// <summary>A service a member may claim for.</summary>
    public class ClaimableItem
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
