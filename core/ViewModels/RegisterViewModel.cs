/*
 * Collects a member's membership ID, last name and birth date to start registering for online
 * access. Next shows one error per empty or bad field, and otherwise sends the details to
 * StartRegistration while busy. It then opens the no-communication page when the returned
 * PasswordReset lists no contacts, or else the page for choosing where the code goes. The step
 * list is shared with the password reset flow.
 */
using System.Globalization;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// Registering for online access, step one: the member's membership ID, last name and birth
    /// date. Details of a member without online access lead on to choosing where the code goes, or
    /// to the no-communication page when the member has no phone or email.
    /// </summary>
    [AllowAnonymousAccess]
    public class RegisterViewModel : BaseViewModel
    {
        private string _membershipId;
        private string _lastName;
        private DateTime? _dateOfBirth;
        private string _dateOfBirthText;
        private string _membershipIdErrorText;
        private string _lastNameErrorText;
        private string _dateOfBirthErrorText;

        public RegisterViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Register;
            // The same FlowSteps as the password reset pages, so the progress bar matches; this
            // page is step 1.
            Steps = BaseSelectCommunicationViewModel.FlowSteps;
            CurrentStep = 1;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public string MembershipId { get => _membershipId; set => SetProperty(ref _membershipId, value); }
        public string LastName { get => _lastName; set => SetProperty(ref _lastName, value); }
        public DateTime? DateOfBirth { get => _dateOfBirth; set => SetProperty(ref _dateOfBirth, value); }

        /// <summary>The birth date as typed, DD/MM/YYYY.</summary>
        public string DateOfBirthText { get => _dateOfBirthText; set => SetProperty(ref _dateOfBirthText, value); }

        public string MembershipIdErrorText { get => _membershipIdErrorText; set => SetProperty(ref _membershipIdErrorText, value); }
        public string LastNameErrorText { get => _lastNameErrorText; set => SetProperty(ref _lastNameErrorText, value); }
        public string DateOfBirthErrorText { get => _dateOfBirthErrorText; set => SetProperty(ref _dateOfBirthErrorText, value); }

        public IMvxAsyncCommand NextCommand { get; }

        private async Task Next()
        {
            MembershipIdErrorText = string.IsNullOrWhiteSpace(MembershipId) ? Resources.MembershipIdRequired : null;
            LastNameErrorText = string.IsNullOrWhiteSpace(LastName) ? Resources.LastNameRequired : null;
            // The exact format needs two-digit day and month and a four-digit year, so a day or
            // month without its leading zero, or any added time, is refused.
            var dateValid = DateTime.TryParseExact(DateOfBirthText?.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date);
            DateOfBirthErrorText = dateValid ? null : Resources.DateOfBirthRequired;
            if (MembershipIdErrorText != null || LastNameErrorText != null || DateOfBirthErrorText != null)
            {
                return;
            }
            // DateOfBirth is taken from the typed text and is only set once every field has
            // passed.
            DateOfBirth = date;

            // registration is assigned inside the busy call and read only when RunBusy returns
            // true.
            PasswordReset registration = null;
            // The membership ID goes out as typed, with no trimming.
            var verification = new MembershipVerification { Username = MembershipId, LastName = LastName, DateOfBirth = DateOfBirth };
            if (!await RunBusy(async () => registration = await DataService.StartRegistration(verification, default)))
            {
                return;
            }
            // With no phone or email on file there is nowhere to send a code, so the member is
            // told to contact the fund instead.
            if (registration.Communications.Count == 0)
            {
                await NavigationService.Navigate<RegisterNoCommunicationViewModel>();
            }
            else
            {
                await NavigationService.Navigate<RegisterSelectCommunicationViewModel, PasswordReset>(registration);
            }
        }
    }
}
