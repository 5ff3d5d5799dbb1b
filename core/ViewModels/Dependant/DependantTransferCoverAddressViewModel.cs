using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverAddressViewModel : BaseViewModel
    {
        public DependantTransferCoverAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
