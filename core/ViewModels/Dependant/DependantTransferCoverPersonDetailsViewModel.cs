using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverPersonDetailsViewModel : BaseViewModel
    {
        public DependantTransferCoverPersonDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
