using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverUpdateEmailViewModel : BaseViewModel
    {
        public DependantTransferCoverUpdateEmailViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
