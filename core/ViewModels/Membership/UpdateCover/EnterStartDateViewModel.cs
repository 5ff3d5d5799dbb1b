using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class EnterStartDateViewModel : BaseViewModel
    {
        public EnterStartDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
