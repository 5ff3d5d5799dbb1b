using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>Resetting a password, last step: the new password, which must meet the requirements.</summary>
    [AllowAnonymousAccess]
    public class ResetPasswordSubmitViewModel : BaseViewModel<PasswordReset>
    {
        private bool _passwordHasError;

        public ResetPasswordSubmitViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ResetPassword;
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 3;
            ResetPasswordCommand = new MvxAsyncCommand(ResetPassword);
        }

        /// <summary>The reset under way; the page fills in its NewPassword.</summary>
        public PasswordReset Model { get; private set; } = new PasswordReset();

        public bool PasswordHasError { get => _passwordHasError; set => SetProperty(ref _passwordHasError, value); }

        /// <summary>The requirements, shown as an error while the password does not meet them.</summary>
        public string PasswordInfoText => Resources.PasswordRequirements;

        public IMvxAsyncCommand ResetPasswordCommand { get; }

        public override void Prepare(PasswordReset parameter)
        {
            Model = parameter;
        }

        private async Task ResetPassword()
        {
            PasswordHasError = !Validation.IsValidPassword(Model.NewPassword);
            if (!PasswordHasError && await RunBusy(() => DataService.SetPassword(Model, Model.NewPassword, default)))
            {
                await NavigationService.Navigate<ResetPasswordSubmitSuccessViewModel>();
            }
        }
    }
}
