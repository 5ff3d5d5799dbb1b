/*
 * The page shown once a password has been reset: it is marked for anonymous access and offers a
 * command that opens the start page to sign in with the new password.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>The password is reset: on to sign in with the new password.</summary>
    [AllowAnonymousAccess]
    public class ResetPasswordSubmitSuccessViewModel : BaseViewModel
    {
        public ResetPasswordSubmitSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ResetPassword;
        }

        /// <summary>
        /// Each read builds a new command that opens the start page.
        /// </summary>
        public IMvxAsyncCommand SignInCommand => new MvxAsyncCommand(() => NavigationService.Navigate<StartViewModel>());
    }
}
