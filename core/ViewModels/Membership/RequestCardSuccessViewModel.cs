/*
 * Confirms that a card order went through. Its one command starts a fresh order on the person
 * selection page.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The card order has been placed.</summary>
    public class RequestCardSuccessViewModel : BaseViewModel
    {
        public RequestCardSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRequestCard;
            // The selection page loads the membership's people again, so a new order starts
            // without earlier choices carried over from this flow.
            AnotherCardCommand = new MvxAsyncCommand(() => NavigationService.Navigate<RequestCardViewModel>());
        }

        /// <summary>Starts another order.</summary>
        public IMvxAsyncCommand AnotherCardCommand { get; }
    }
}
