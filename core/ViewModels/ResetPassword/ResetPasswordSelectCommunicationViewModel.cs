/*
 * The reset flow's page for choosing where the reset code goes; all of its behaviour comes from
 * BaseSelectCommunicationViewModel, and it only sets the Reset Password title.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>Resetting a password, step two: where the reset code goes.</summary>
    [AllowAnonymousAccess]
    public class ResetPasswordSelectCommunicationViewModel : BaseSelectCommunicationViewModel
    {
        public ResetPasswordSelectCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ResetPassword;
        }
    }
}
