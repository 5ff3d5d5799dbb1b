using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverSummaryViewModel : BaseViewModel
    {
        public DependantTransferCoverSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
