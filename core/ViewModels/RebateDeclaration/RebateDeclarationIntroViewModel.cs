using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationIntroViewModel : BaseViewModel
    {
        public RebateDeclarationIntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
