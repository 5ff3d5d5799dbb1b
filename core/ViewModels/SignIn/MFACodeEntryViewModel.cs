/*
 * Checks the one-time code the member types, signs them in and sends them on. Prepare takes the
 * MfaSignIn that carries the token, the chosen authenticator and the page asked for before
 * sign-in. Initialize starts a countdown that hides the resend button until it ends, and Resend
 * restarts it after a new code is sent. Next verifies the code and loads the membership in one
 * busy run, sets the signed-in state, then either sends the member to person selection or hands
 * off to SignInCompletion.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>
    /// The member types the one-time code they were sent. The right code signs them in: a member
    /// whose membership has several people says which of them they are, then goes on.
    /// </summary>
    [AllowAnonymousAccess]
    public class MFACodeEntryViewModel : BaseViewModel<MfaSignIn>
    {
        /// <summary>How long the member waits before a new code may be asked for.</summary>
        public static int ResendWaitSeconds { get; set; } = 30;

        private readonly IDeepLinkHelper _deepLinkHelper;
        private MfaSignIn _signIn = new MfaSignIn();
        private string _code;
        private string _codeErrorMessage;
        private bool _showResendButton;
        private string _resendTimerMessage;
        private int _countdown;

        public MFACodeEntryViewModel(IBvmConstructor bvmConstructor, IDeepLinkHelper deepLinkHelper) : base(bvmConstructor)
        {
            _deepLinkHelper = deepLinkHelper;
            NextCommand = new MvxAsyncCommand(Next);
            ResendCodeCommand = new MvxAsyncCommand(Resend);
        }

        public string Code { get => _code; set => SetProperty(ref _code, value); }
        public string CodeErrorMessage { get => _codeErrorMessage; set => SetProperty(ref _codeErrorMessage, value); }
        public bool ShowResendButton { get => _showResendButton; set => SetProperty(ref _showResendButton, value); }
        public string ResendTimerMessage { get => _resendTimerMessage; set => SetProperty(ref _resendTimerMessage, value); }

        /// <summary>
        /// Any method other than email, including no authenticator at all, gets the SMS wording; a
        /// null masked name formats as empty text.
        /// </summary>
        public string WeSentYourCodeDescription => _signIn.SelectedAuthenticator?.Method == CommunicationMethod.Email
            ? string.Format(Resources.WeSentYourCodeByEmail, _signIn.SelectedAuthenticator.MaskedName)
            : string.Format(Resources.WeSentYourCodeBySms, _signIn.SelectedAuthenticator?.MaskedName);

        public IMvxAsyncCommand NextCommand { get; }
        public IMvxAsyncCommand ResendCodeCommand { get; }
        public IMvxAsyncCommand CancelInWebCommand => new MvxAsyncCommand(() => NavigationService.Navigate<SignInViewModel>());

        public override void Prepare(MfaSignIn parameter)
        {
            _signIn = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Not awaited, so Initialize returns at once while the countdown runs for
            // ResendWaitSeconds seconds in the background.
            _ = CountDown();
        }

        /// <summary>Counts down to when a new code may be asked for, once a second.</summary>
        private async Task CountDown()
        {
            ShowResendButton = false;
            // With the default of 30 the message reads 30, 29 and so on down to 1, a second apart,
            // and the button shows about 30 seconds in; a wait of zero or less shows the button at
            // once.
            for (_countdown = ResendWaitSeconds; _countdown > 0; _countdown--)
            {
                ResendTimerMessage = string.Format(Resources.ResendCodeInSeconds, _countdown);
                await Task.Delay(1000);
            }
            ShowResendButton = true;
        }

        private async Task Resend()
        {
            // The countdown restarts only when the send succeeds; a failed send leaves the resend
            // button showing.
            if (await RunBusy(() => DataService.SendMfaCode(_signIn.MfaToken, _signIn.SelectedAuthenticator, default)))
            {
                _ = CountDown();
            }
        }

        private async Task Next()
        {
            CodeErrorMessage = string.IsNullOrWhiteSpace(Code) ? Resources.CodeRequired : null;
            if (CodeErrorMessage != null)
            {
                return;
            }

            Models.Membership membership = null;
            // membership is assigned inside the lambda and is read only after signedIn is true.
            var signedIn = await RunBusy(async () =>
            {
                await DataService.VerifyMfaCode(_signIn.MfaToken, Code.Trim(), default);
                membership = await DataService.GetMembership(default);
            });
            if (!signedIn)
            {
                // The base's ErrorText is copied into the code field's message, so the error shows
                // beside the code.
                CodeErrorMessage = ErrorText;
                return;
            }

            UserSettings.HasRegistered = true;
            AuthenticationHelper.IsAuthenticated = true;
            AnalyticsService.LogEvent("sign_in_successful");
            // Not awaited, so the device update runs on without holding up navigation.
            _ = DataService.UpdateDeviceDetails(default);

            var storedPersonId = await UserSettings.GetPersonId();
            // A choice is needed when there are several people and the stored id matches none of
            // them. With people 5 and 7, a stored 9 goes to selection, while a stored 7 skips it
            // and keeps 7. A membership with no people skips both branches and stores no id.
            if (membership.People.Count > 1 && !membership.People.Any(person => person.PersonId == storedPersonId))
            {
                await NavigationService.Navigate<MemberSelectionViewModel, MfaSignIn>(_signIn);
                return;
            }
            if (membership.People.Count == 1)
            {
                await UserSettings.SetPersonId(membership.People[0].PersonId);
            }
            await SignInCompletion.GoOn(NavigationService, _deepLinkHelper, _signIn.NavigationParameters);
        }
    }
}
