using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>The fund refused the declaration; the page asks the member to contact it.</summary>
    public class RebateDeclarationErrorViewModel : BaseViewModel
    {
        public RebateDeclarationErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRebateDeclaration;
        }
    }
}
