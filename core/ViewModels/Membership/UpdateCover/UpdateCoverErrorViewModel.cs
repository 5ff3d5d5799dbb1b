/*
 * Shows a failed cover change, using the reason the page is prepared with as its subtitle. It
 * offers a command that opens the policy page.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>The cover could not be changed; given the reason the member API gave.</summary>
    public class UpdateCoverErrorViewModel : BaseViewModel<string>
    {
        private string _errorSubTitle;

        public UpdateCoverErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.UpdateCover;
            // The command navigates forward to the policy page rather than closing this one.
            GoToPolicyCommand = new MvxAsyncCommand(() => NavigationService.Navigate<PolicyViewModel>());
        }

        public string ErrorTitle => Resources.UpdateCoverErrorTitle;

        public string ErrorSubTitle { get => _errorSubTitle; set => SetProperty(ref _errorSubTitle, value); }

        public IMvxAsyncCommand GoToPolicyCommand { get; }

        public override void Prepare(string reason)
        {
            // The reason is shown as it arrives, and a null reason leaves the subtitle empty.
            ErrorSubTitle = reason;
        }
    }
}
