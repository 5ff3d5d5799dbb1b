using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ChangePassword
{
    /// <summary>
    /// Changing the password, first the current one: once given, the web page hands it to
    /// NewPasswordViewModel, which makes the change.
    /// </summary>
    public class CurrentPasswordViewModel : BaseViewModel
    {
        private string _password;

        public CurrentPasswordViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ChangePassword;
            ValidatePasswordCommand = new MvxAsyncCommand(ValidatePassword);
        }

        /// <summary>The current password.</summary>
        public string Password { get => _password; set => SetProperty(ref _password, value); }

        /// <summary>What is wrong with the current password, or with the change.</summary>
        public string ErrorMessage => ErrorText;

        /// <summary>Run on the web once the current password is given.</summary>
        public Func<Task> ValidateSuccessCallBackWeb { get; set; }

        public IMvxAsyncCommand ValidatePasswordCommand { get; }

        public IMvxAsyncCommand ForgotPasswordCommand => new MvxAsyncCommand(() => NavigationService.Navigate<ResetPasswordVerificationViewModel>());

        private async Task ValidatePassword()
        {
            ErrorText = string.IsNullOrWhiteSpace(Password) ? Resources.CurrentPasswordRequired : null;
            if (ErrorText == null && ValidateSuccessCallBackWeb != null)
            {
                await ValidateSuccessCallBackWeb();
            }
        }
    }
}
