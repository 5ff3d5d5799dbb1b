using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverViewModel : BaseViewModel
    {
        public DependantTransferCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
