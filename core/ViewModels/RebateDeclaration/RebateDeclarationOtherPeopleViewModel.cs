using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationOtherPeopleViewModel : BaseViewModel
    {
        public RebateDeclarationOtherPeopleViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
