using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class CoverSelectionViewModel : BaseViewModel
    {
        public CoverSelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
