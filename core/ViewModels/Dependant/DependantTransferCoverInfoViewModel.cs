using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverInfoViewModel : BaseViewModel
    {
        public DependantTransferCoverInfoViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
