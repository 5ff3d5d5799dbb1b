using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverUpdateCoverStartViewModel : BaseViewModel
    {
        public DependantTransferCoverUpdateCoverStartViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
