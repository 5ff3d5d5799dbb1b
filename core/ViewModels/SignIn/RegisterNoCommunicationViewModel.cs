using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>
    /// Shown when the member registering has no phone or email for the code: they are asked to
    /// contact the fund.
    /// </summary>
    [AllowAnonymousAccess]
    public class RegisterNoCommunicationViewModel : BaseViewModel
    {
        public RegisterNoCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Register;
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 2;
        }
    }
}
