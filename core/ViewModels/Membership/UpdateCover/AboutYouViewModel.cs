using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class AboutYouViewModel : BaseViewModel
    {
        public AboutYouViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
