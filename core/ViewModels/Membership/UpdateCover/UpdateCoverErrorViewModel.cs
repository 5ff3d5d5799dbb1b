using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class UpdateCoverErrorViewModel : BaseViewModel
    {
        public UpdateCoverErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
