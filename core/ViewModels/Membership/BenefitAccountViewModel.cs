using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class BenefitAccountViewModel : BaseViewModel
    {
        public BenefitAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
