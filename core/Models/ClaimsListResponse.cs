namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A window of the claims a search matched, newest first.</summary>
    public class ClaimsListResponse
    {
        public List<Claim> items { get; set; } = new List<Claim>();

        /// <summary>How many claims match in all, when the search asked for the count.</summary>
        public int? totalCount { get; set; }
    }
}
