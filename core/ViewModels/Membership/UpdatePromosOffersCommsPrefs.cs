using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdatePromosOffersCommsPrefs : BaseViewModel
    {
        public UpdatePromosOffersCommsPrefs(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
