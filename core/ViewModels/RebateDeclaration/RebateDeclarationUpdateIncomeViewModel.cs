using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdateIncomeViewModel : BaseViewModel
    {
        public RebateDeclarationUpdateIncomeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
