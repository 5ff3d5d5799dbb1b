using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateUpdateMedicareViewModel : BaseViewModel
    {
        public RebateUpdateMedicareViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
