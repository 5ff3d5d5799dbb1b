using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>A cover product shown as a card whose sections open and close.</summary>
    public interface ICoverCard
    {
        /// <summary>Told a section's title and whether it is now open, as a (string, bool) pair.</summary>
        IMvxAsyncCommand ToggleExpandCommand { get; }
    }
}
