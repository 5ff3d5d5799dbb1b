using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>
    /// Shown when the member resetting their password has no phone or email for the code: they are
    /// asked to contact the fund.
    /// </summary>
    [AllowAnonymousAccess]
    public class ResetPasswordNoCommunicationViewModel : BaseViewModel
    {
        public ResetPasswordNoCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ResetPassword;
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 2;
        }
    }
}
