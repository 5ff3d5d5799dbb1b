using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateServiceCoverCommsPrefs : BaseViewModel
    {
        public UpdateServiceCoverCommsPrefs(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
