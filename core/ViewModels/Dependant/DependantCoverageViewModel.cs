using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantCoverageViewModel : BaseViewModel
    {
        public DependantCoverageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
