using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateContributionAccountViewModel : BaseViewModel
    {
        public UpdateContributionAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
