using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationIncomeViewModel : BaseViewModel
    {
        public RebateDeclarationIncomeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
