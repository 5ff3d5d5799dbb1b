/*
 * The income tier page opened from the review. The tapped tier is set first, then the inherited
 * UpdateCommand applies it and closes back to the review.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdateIncomeViewModel : RebateIncomeBaseViewModel
    {
        public RebateDeclarationUpdateIncomeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand<int> UpdateWithTierCommand => WithTier(UpdateCommand);
    }
}
