using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantFamilyCoverDateViewModel : BaseViewModel
    {
        public DependantFamilyCoverDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
