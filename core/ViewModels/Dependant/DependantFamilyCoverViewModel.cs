using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantFamilyCoverViewModel : BaseViewModel
    {
        public DependantFamilyCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
