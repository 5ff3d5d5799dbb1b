using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ChangePassword
{
    /// <summary>
    /// Changing the password, the new one: it must meet the requirements, and the member API must
    /// accept the current one.
    /// </summary>
    public class NewPasswordViewModel : BaseViewModel
    {
        private string _currentPassword;
        private string _newPassword;
        private bool _passwordHasError;

        public NewPasswordViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ChangePassword;
            ChangePasswordCommand = new MvxAsyncCommand(ChangePassword);
        }

        public string NewPassword { get => _newPassword; set => SetProperty(ref _newPassword, value); }

        public bool PasswordHasError { get => _passwordHasError; set => SetProperty(ref _passwordHasError, value); }

        /// <summary>The requirements, shown as an error while the password does not meet them.</summary>
        public string PasswordInfoText => Resources.PasswordRequirements;

        public IMvxAsyncCommand ChangePasswordCommand { get; }

        public void SetCurrentPassword(string currentPassword)
        {
            _currentPassword = currentPassword;
        }

        private async Task ChangePassword()
        {
            ErrorText = null;
            PasswordHasError = !Validation.IsValidPassword(NewPassword);
            if (!PasswordHasError && await RunBusy(() => DataService.ChangePassword(_currentPassword, NewPassword, default)))
            {
                await NavigationService.Navigate<ChangePasswordSuccessViewModel>();
            }
        }
    }
}
