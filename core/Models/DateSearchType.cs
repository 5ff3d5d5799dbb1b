namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The date range a search of claims or messages covers.</summary>
    public enum DateSearchType
    {
        None,
        LastSixMonths,
        LastTwelveMonths,
        Custom,

        /// <summary>The claims search's name for LastTwelveMonths.</summary>
        PastYear = LastTwelveMonths,

        /// <summary>The claims search's name for Custom: the dates the member picked.</summary>
        CustomYear = Custom,

        /// <summary>The inbox search's name for LastTwelveMonths.</summary>
        LastYear = LastTwelveMonths,

        /// <summary>The inbox search's name for Custom: the dates the member picked, either of which may be open.</summary>
        All = Custom,
    }
}
