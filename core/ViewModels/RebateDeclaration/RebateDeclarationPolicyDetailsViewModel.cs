/*
 * The flow's policy details page. NextCommand applies its fields through the base class's Apply
 * and opens the Medicare page only when they pass.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationPolicyDetailsViewModel : RebatePolicyDetailsBaseViewModel
    {
        public RebateDeclarationPolicyDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand NextCommand => NextTo<RebateDeclarationMedicareViewModel>();
    }
}
