/*
 * Takes the code sent for either registration or a password reset. Prepare stores the
 * PasswordReset and titles the page from its IsRegistration flag. Next refuses a blank code and
 * checks the trimmed code with the member API while busy. It then opens that flow's password page,
 * or that flow's code error page with ErrorText. Resend sends a fresh code to the contact chosen
 * earlier.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>
    /// The member types the registration or reset code they were sent. The right code leads on to
    /// setting the password; one the member API refuses leads to the code error page.
    /// </summary>
    [AllowAnonymousAccess]
    public class ResetPasswordCodeEntryViewModel : BaseViewModel<PasswordReset>
    {
        /// <summary>
        /// An empty instance until Prepare replaces it, so the bound getters below never read null.
        /// </summary>
        private PasswordReset _reset = new PasswordReset();
        private string _code;
        private string _codeErrorMessage;

        public ResetPasswordCodeEntryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 2;
            NextCommand = new MvxAsyncCommand(Next);
            ResendCodeCommand = new MvxAsyncCommand(() => RunBusy(() => DataService.SendPasswordCode(_reset, _reset.SelectedCommunication, default)));
        }

        public string Code { get => _code; set => SetProperty(ref _code, value); }
        public string CodeErrorMessage { get => _codeErrorMessage; set => SetProperty(ref _codeErrorMessage, value); }

        public bool WeSentYourCodeDescriptionVisible => _reset.SelectedCommunication != null;

        /// <summary>
        /// Email gets the email wording; any other method, or none, gets the SMS wording, and a
        /// missing contact formats as empty text.
        /// </summary>
        public string WeSentYourCodeDescription => _reset.SelectedCommunication?.Method == CommunicationMethod.Email
            ? string.Format(Resources.WeSentYourCodeByEmail, _reset.SelectedCommunication.MaskContact)
            : string.Format(Resources.WeSentYourCodeBySms, _reset.SelectedCommunication?.MaskContact);

        public IMvxAsyncCommand NextCommand { get; }
        public IMvxAsyncCommand ResendCodeCommand { get; }

        public override void Prepare(PasswordReset parameter)
        {
            _reset = parameter;
            Title = parameter.IsRegistration ? Resources.Register : Resources.ResetPassword;
        }

        private async Task Next()
        {
            CodeErrorMessage = string.IsNullOrWhiteSpace(Code) ? Resources.CodeRequired : null;
            if (CodeErrorMessage != null)
            {
                return;
            }

            // verified is false whether the member API refuses the code or the call fails, and
            // both cases lead to the error page.
            var verified = await RunBusy(() => DataService.VerifyPasswordCode(_reset, Code.Trim(), default));
            // The same code page serves both flows, so the PasswordReset decides which pages
            // follow.
            if (_reset.IsRegistration)
            {
                await (verified
                    ? NavigationService.Navigate<RegisterEnterPasswordViewModel, PasswordReset>(_reset)
                    : NavigationService.Navigate<RegisterPasswordCodeErrorViewModel, string>(ErrorText));
            }
            else
            {
                await (verified
                    ? NavigationService.Navigate<ResetPasswordSubmitViewModel, PasswordReset>(_reset)
                    : NavigationService.Navigate<ResetPasswordCodeErrorViewModel, string>(ErrorText));
            }
        }
    }
}
