using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class BenefitsViewModel : BaseViewModel
    {
        public BenefitsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
