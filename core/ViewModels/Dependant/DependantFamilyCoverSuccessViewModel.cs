using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantFamilyCoverSuccessViewModel : BaseViewModel
    {
        public DependantFamilyCoverSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
