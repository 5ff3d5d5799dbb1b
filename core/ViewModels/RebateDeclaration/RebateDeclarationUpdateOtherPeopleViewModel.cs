/*
 * The other-people page opened from the review. It adds nothing, so its inherited UpdateCommand
 * applies the people and returns.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdateOtherPeopleViewModel : RebateOtherPeopleBaseViewModel
    {
        public RebateDeclarationUpdateOtherPeopleViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
