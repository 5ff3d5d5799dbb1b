using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantFamilyCoverSummaryViewModel : BaseViewModel
    {
        public DependantFamilyCoverSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
