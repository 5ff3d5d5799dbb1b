using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverUpdatePhoneViewModel : BaseViewModel
    {
        public DependantTransferCoverUpdatePhoneViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
