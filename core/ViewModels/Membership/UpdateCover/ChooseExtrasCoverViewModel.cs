using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class ChooseExtrasCoverViewModel : BaseViewModel
    {
        public ChooseExtrasCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
