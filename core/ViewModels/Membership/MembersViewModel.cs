using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class MembersViewModel : BaseViewModel
    {
        public MembersViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
