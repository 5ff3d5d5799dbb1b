using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class BenefitViewModel : BaseViewModel
    {
        public BenefitViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
