using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>
    /// Resetting a forgotten password, step one: the member's membership ID, last name and birth
    /// date. Details of a registered member lead on to choosing where the code goes, or to the
    /// no-communication page when the member has no phone or email.
    /// </summary>
    [AllowAnonymousAccess]
    public class ResetPasswordVerificationViewModel : BaseViewModel
    {
        private string _membershipIdErrorText;
        private string _lastNameErrorText;
        private string _dateOfBirthErrorText;

        public ResetPasswordVerificationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ResetPassword;
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 1;
            RequestCommand = new MvxAsyncCommand(Request);
        }

        /// <summary>The details as the page fills them in.</summary>
        public MembershipVerification Model { get; } = new MembershipVerification();

        public string MembershipIdErrorText { get => _membershipIdErrorText; set => SetProperty(ref _membershipIdErrorText, value); }
        public string LastNameErrorText { get => _lastNameErrorText; set => SetProperty(ref _lastNameErrorText, value); }
        public string DateOfBirthErrorText { get => _dateOfBirthErrorText; set => SetProperty(ref _dateOfBirthErrorText, value); }

        public IMvxAsyncCommand RequestCommand { get; }

        private async Task Request()
        {
            MembershipIdErrorText = string.IsNullOrWhiteSpace(Model.Username) ? Resources.MembershipIdRequired : null;
            LastNameErrorText = string.IsNullOrWhiteSpace(Model.LastName) ? Resources.LastNameRequired : null;
            DateOfBirthErrorText = Model.DateOfBirth == null ? Resources.DateOfBirthRequired : null;
            if (MembershipIdErrorText != null || LastNameErrorText != null || DateOfBirthErrorText != null)
            {
                return;
            }

            PasswordReset reset = null;
            if (!await RunBusy(async () => reset = await DataService.StartPasswordReset(Model, default)))
            {
                return;
            }
            if (reset.Communications.Count == 0)
            {
                await NavigationService.Navigate<ResetPasswordNoCommunicationViewModel>();
            }
            else
            {
                await NavigationService.Navigate<ResetPasswordSelectCommunicationViewModel, PasswordReset>(reset);
            }
        }
    }
}
