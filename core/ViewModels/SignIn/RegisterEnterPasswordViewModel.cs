/*
 * Takes the new password in the last of the registration flow's steps, checks it locally and sends
 * it with the registration details given to Prepare. Only an accepted password moves on to the
 * success page.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>
    /// Registering, last step: the member's password, which must meet the stated requirements. Once
    /// set, the member can sign in with it.
    /// </summary>
    [AllowAnonymousAccess]
    public class RegisterEnterPasswordViewModel : BaseViewModel<PasswordReset>
    {
        private PasswordReset _registration = new PasswordReset();
        private string _password;
        private bool _passwordHasError;

        public RegisterEnterPasswordViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Register;
            // Shares the select-communication flow's step list, with this page as step 3.
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 3;
            RegisterCommand = new MvxAsyncCommand(Register);
        }

        public string Password { get => _password; set => SetProperty(ref _password, value); }

        public string PasswordRequirements => Resources.PasswordRequirements;

        public bool PasswordHasError
        {
            get => _passwordHasError;
            set
            {
                SetProperty(ref _passwordHasError, value);
                // PasswordInfoText derives from this flag, so its change is raised here for the
                // view to refresh the message.
                RaisePropertyChanged(nameof(PasswordInfoText));
            }
        }

        public string PasswordInfoText => PasswordHasError ? Resources.PasswordDoesNotMeetRequirements : null;

        public IMvxAsyncCommand RegisterCommand { get; }

        public override void Prepare(PasswordReset parameter)
        {
            _registration = parameter;
        }

        private async Task Register()
        {
            // Set on every attempt, so a valid password also clears an earlier message; an invalid
            // one stops before SetPassword is called.
            PasswordHasError = !Validation.IsValidPassword(Password);
            if (!PasswordHasError && await RunBusy(() => DataService.SetPassword(_registration, Password, default)))
            {
                await NavigationService.Navigate<RegisterSuccessViewModel>();
            }
        }
    }
}
