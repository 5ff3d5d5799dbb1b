using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ChangePassword
{
    public class ChangePasswordSuccessViewModel : BaseViewModel
    {
        public ChangePasswordSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
