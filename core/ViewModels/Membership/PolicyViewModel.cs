using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class PolicyViewModel : BaseViewModel
    {
        public PolicyViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
