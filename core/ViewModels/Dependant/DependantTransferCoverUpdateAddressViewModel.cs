using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverUpdateAddressViewModel : BaseViewModel
    {
        public DependantTransferCoverUpdateAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
