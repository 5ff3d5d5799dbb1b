using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverUpdateCoverTypeViewModel : BaseViewModel
    {
        public DependantTransferCoverUpdateCoverTypeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
