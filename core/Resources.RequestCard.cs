namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the request card view models.</summary>
    public static partial class Resources
    {
        public static string WhoNeedsANewCard { get; } = "Who needs a new card?";
        public static string RequestCardNoPersonChosen { get; } = "Please choose at least one person.";
    }
}
