using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationReviewViewModel : BaseViewModel
    {
        public RebateDeclarationReviewViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
