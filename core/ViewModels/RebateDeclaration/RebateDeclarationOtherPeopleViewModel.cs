/*
 * The flow's other-people page. NextCommand applies the listed people through the base class's
 * Apply and opens the review only when they pass.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationOtherPeopleViewModel : RebateOtherPeopleBaseViewModel
    {
        public RebateDeclarationOtherPeopleViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand NextCommand => NextTo<RebateDeclarationReviewViewModel>();
    }
}
