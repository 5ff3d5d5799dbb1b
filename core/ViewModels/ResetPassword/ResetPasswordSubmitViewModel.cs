using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    public class ResetPasswordSubmitViewModel : BaseViewModel
    {
        public ResetPasswordSubmitViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
