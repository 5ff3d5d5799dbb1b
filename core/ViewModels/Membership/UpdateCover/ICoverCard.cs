using Fusion.MobileHealthFund.Core.Helpers;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>A cover product shown as a card whose sections open and close.</summary>
    public interface ICoverCard
    {
        /// <summary>Told a section's title and whether it is now open, as a (string, bool) pair.</summary>
        IMvxAsyncCommand<(string Title, bool IsExpanded)> ToggleExpandCommand { get; }

        /// <summary>Whether every card's included, restricted and excluded sections are open.</summary>
        bool IsIncludeExpanded { get; }

        bool IsRestrictedExpanded { get; }

        bool IsExcludedExpanded { get; }

        /// <summary>The card chosen now: a hospital group's id or an extras product's code.</summary>
        string SelectedCoverId { get; }

        ChangeCoverRequestHelper ChangeCoverRequestHelper { get; }
    }
}
