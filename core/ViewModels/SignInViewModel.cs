/*
 * Checks the membership ID and password form, calls the sign-in service and turns its reply into
 * an MfaSignIn for the one-time code pages. Prepare keeps the navigation parameters of the page
 * asked for before sign-in, so they travel on with the MfaSignIn. A reply with no authenticators
 * leads to the no-communication page; any other reply leads to the delivery selection page.
 * ForgotPasswordCommand leads to password reset.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The sign-in form: membership ID and password. Accepted details lead on to the one-time code
    /// pages, or to the no-communication page when the member has no phone or email to send it to.
    /// </summary>
    [AllowAnonymousAccess]
    public class SignInViewModel : BaseViewModel<ViewModelNavigationParameters>
    {
        private string _username;
        private string _password;
        private string _usernameErrorText;
        private string _passwordErrorText;
        private ViewModelNavigationParameters _navigationParameters;

        public SignInViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            SignInCommand = new MvxAsyncCommand(SignIn);
        }

        public string Username { get => _username; set => SetProperty(ref _username, value); }
        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string UsernameErrorText { get => _usernameErrorText; set => SetProperty(ref _usernameErrorText, value); }
        public string PasswordErrorText { get => _passwordErrorText; set => SetProperty(ref _passwordErrorText, value); }

        public override void Prepare(ViewModelNavigationParameters parameter)
        {
            _navigationParameters = parameter;
        }

        public IMvxAsyncCommand SignInCommand { get; }

        public IMvxAsyncCommand ForgotPasswordCommand => new MvxAsyncCommand(() => NavigationService.Navigate<ResetPasswordVerificationViewModel>());

        private async Task SignIn()
        {
            // Both fields are checked before returning, so an empty ID and an empty password show
            // their messages together.
            UsernameErrorText = string.IsNullOrWhiteSpace(Username) ? Resources.MembershipIdRequired : null;
            PasswordErrorText = string.IsNullOrWhiteSpace(Password) ? Resources.PasswordRequired : null;
            if (UsernameErrorText != null || PasswordErrorText != null)
            {
                return;
            }

            SignInResponse response = null;
            // The ID is trimmed but the password is sent as typed; a false result returns before
            // the still-null response is read.
            if (!await RunBusy(async () => response = await DataService.SignIn(Username.Trim(), Password, default)))
            {
                return;
            }

            // The trimmed ID is stored only after a successful sign-in.
            UserSettings.Username = Username.Trim();
            var signIn = new MfaSignIn
            {
                MfaToken = response.MfaToken,
                Authenticators = response.Authenticators,
                NavigationParameters = _navigationParameters,
            };
            // No authenticator means no code can be sent; that page takes no parameter, so the
            // token and navigation parameters go no further.
            if (signIn.Authenticators.Count == 0)
            {
                await NavigationService.Navigate<MfaNoCommunicationViewModel>();
            }
            else
            {
                await NavigationService.Navigate<MFACodeDeliverySelectionViewModel, MfaSignIn>(signIn);
            }
        }
    }
}
