using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdateOtherPeopleViewModel : BaseViewModel
    {
        public RebateDeclarationUpdateOtherPeopleViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
