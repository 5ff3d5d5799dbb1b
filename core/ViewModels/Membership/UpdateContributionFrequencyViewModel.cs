using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateContributionFrequencyViewModel : BaseViewModel
    {
        public UpdateContributionFrequencyViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
