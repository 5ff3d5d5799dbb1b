namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts only the claims history's view models show.</summary>
    public static partial class Resources
    {
        public static string AllClaimTypes { get; } = "All claim types";
        public static string ClaimDetails { get; } = "Claim details";
    }
}
