using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverSuccessViewModel : BaseViewModel
    {
        public DependantTransferCoverSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
