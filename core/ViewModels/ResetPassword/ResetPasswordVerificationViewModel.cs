using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    public class ResetPasswordVerificationViewModel : BaseViewModel
    {
        public ResetPasswordVerificationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
