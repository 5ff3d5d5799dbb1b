using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class CoverViewModel : BaseViewModel
    {
        public CoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
