using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class DependantTransferCoverTypeViewModel : BaseViewModel
    {
        public DependantTransferCoverTypeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
