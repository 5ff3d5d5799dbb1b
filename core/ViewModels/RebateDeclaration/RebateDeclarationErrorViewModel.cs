using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationErrorViewModel : BaseViewModel
    {
        public RebateDeclarationErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
