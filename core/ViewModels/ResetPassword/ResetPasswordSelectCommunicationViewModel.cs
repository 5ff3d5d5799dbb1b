using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    public class ResetPasswordSelectCommunicationViewModel : BaseViewModel
    {
        public ResetPasswordSelectCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
