/*
 * The policy details page opened from the review. It adds nothing, so its inherited UpdateCommand
 * applies the fields and returns.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdatePolicyDetailsViewModel : RebatePolicyDetailsBaseViewModel
    {
        public RebateDeclarationUpdatePolicyDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
