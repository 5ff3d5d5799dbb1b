/*
 * The flow's income tier page. NextWithTierCommand sets the tapped tier, then NextTo applies it
 * and opens the other-people page only when it is one of the membership's tiers.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationIncomeViewModel : RebateIncomeBaseViewModel
    {
        public RebateDeclarationIncomeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand<int> NextWithTierCommand => WithTier(NextTo<RebateDeclarationOtherPeopleViewModel>());
    }
}
