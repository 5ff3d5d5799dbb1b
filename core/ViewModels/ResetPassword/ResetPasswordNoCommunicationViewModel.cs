using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    public class ResetPasswordNoCommunicationViewModel : BaseViewModel
    {
        public ResetPasswordNoCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
