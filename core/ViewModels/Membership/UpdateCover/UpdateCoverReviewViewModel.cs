using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class UpdateCoverReviewViewModel : BaseViewModel
    {
        public UpdateCoverReviewViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
