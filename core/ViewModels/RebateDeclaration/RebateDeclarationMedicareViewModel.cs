using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationMedicareViewModel : BaseViewModel
    {
        public RebateDeclarationMedicareViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
