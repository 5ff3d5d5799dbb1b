/*
 * Shows the submitted text and description, and offers a way on to the dashboard.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>The fund took the declaration.</summary>
    public class RebateDeclarationSuccessViewModel : BaseViewModel
    {
        public RebateDeclarationSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRebateDeclaration;
        }

        public string UpdatedSuccessText => Resources.RebateSubmittedText;

        public string SuccessDescription => Resources.RebateSubmittedDescription;

        /// <summary>
        /// Navigates to RootViewModel rather than closing this page.
        /// </summary>
        public IMvxAsyncCommand ViewDashboardCommand => new MvxAsyncCommand(() => NavigationService.Navigate<RootViewModel>());
    }
}
