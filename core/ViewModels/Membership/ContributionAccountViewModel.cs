using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class ContributionAccountViewModel : BaseViewModel
    {
        public ContributionAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
