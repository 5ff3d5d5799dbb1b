namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A search of the membership's claims, and the window of results wanted.</summary>
    public class ClaimSearchParams
    {
        public int? personId { get; set; }

        /// <summary>A ClaimType's code, or null for every type.</summary>
        public string claimTypeCode { get; set; }

        public DateTime? dateFrom { get; set; }

        public DateTime? dateTo { get; set; }

        public int skip { get; set; }

        public int take { get; set; }

        /// <summary>Whether to count every claim that matches, not just those in the window.</summary>
        public bool includeCount { get; set; }
    }
}
