using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class CoverSearchViewModel : BaseViewModel
    {
        public CoverSearchViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
