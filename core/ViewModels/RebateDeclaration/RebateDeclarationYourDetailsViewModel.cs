/*
 * The flow's first page after the intro. NextCommand applies the member's details and opens the
 * policy details page only when they pass.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationYourDetailsViewModel : RebateYourDetailsBaseViewModel
    {
        public RebateDeclarationYourDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand NextCommand => NextTo<RebateDeclarationPolicyDetailsViewModel>();
    }
}
