using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdatePhoneViewModel : BaseViewModel
    {
        public UpdatePhoneViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
