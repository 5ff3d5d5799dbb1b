namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The date range a search of claims or messages covers.</summary>
    public enum DateSearchType
    {
        None,
        LastSixMonths,
        LastTwelveMonths,
        Custom,
    }
}
