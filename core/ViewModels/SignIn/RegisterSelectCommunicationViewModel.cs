/*
 * Registration's use of the shared communication-choice page; the constructor only sets the page
 * title, leaving the choice and the sending of the code to BaseSelectCommunicationViewModel.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>Registering, step two: where the registration code goes.</summary>
    [AllowAnonymousAccess]
    public class RegisterSelectCommunicationViewModel : BaseSelectCommunicationViewModel
    {
        public RegisterSelectCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Register;
        }
    }
}
