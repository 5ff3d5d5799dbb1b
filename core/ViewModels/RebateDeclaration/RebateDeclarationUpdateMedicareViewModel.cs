using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdateMedicareViewModel : BaseViewModel
    {
        public RebateDeclarationUpdateMedicareViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
