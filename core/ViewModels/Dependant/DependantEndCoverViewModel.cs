using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantEndCoverViewModel : BaseViewModel
    {
        public DependantEndCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
