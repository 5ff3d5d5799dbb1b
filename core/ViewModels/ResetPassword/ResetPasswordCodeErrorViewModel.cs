using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    public class ResetPasswordCodeErrorViewModel : BaseViewModel
    {
        public ResetPasswordCodeErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
