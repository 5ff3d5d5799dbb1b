using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    public class ClaimUpdateBenefitAccountViewModel : BaseViewModel
    {
        public ClaimUpdateBenefitAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
