/*
 * Lets the member choose where their one-time sign-in code goes, then asks for it to be sent.
 * Prepare keeps the MfaSignIn handed over by the previous step, and the authenticator list, the
 * send request and the next page all share that object. Next refuses to go on without a choice,
 * sends the code with the sign-in's MfaToken, and only when the send succeeds records the choice
 * and passes the same object to the code-entry page.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>The member picks the phone or email their one-time code goes to, and it is sent.</summary>
    [AllowAnonymousAccess]
    public class MFACodeDeliverySelectionViewModel : BaseViewModel<MfaSignIn>
    {
        private MfaSignIn _signIn = new MfaSignIn();
        private MfaAuthenticator _selectedMfaAuth;

        public MFACodeDeliverySelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            NextCommand = new MvxAsyncCommand(Next);
        }

        public List<MfaAuthenticator> AvailableMfaAuthenticators => _signIn.Authenticators;

        public MfaAuthenticator SelectedMfaAuth { get => _selectedMfaAuth; set => SetProperty(ref _selectedMfaAuth, value); }

        public string YouCanReceiveMfaCodeDescription => Resources.YouCanReceiveMfaCodeDescription;

        public IMvxAsyncCommand NextCommand { get; }

        /// <summary>Abandons this sign-in and goes back to the sign-in form.</summary>
        public IMvxAsyncCommand CancelInWebCommand => new MvxAsyncCommand(() => NavigationService.Navigate<SignInViewModel>());

        public override void Prepare(MfaSignIn parameter)
        {
            // This replaces the empty default, so AvailableMfaAuthenticators lists the handed-over
            // sign-in's authenticators from here on.
            _signIn = parameter;
            // With one way to send the code there is nothing to choose.
            SelectedMfaAuth = parameter.Authenticators.Count == 1 ? parameter.Authenticators[0] : null;
        }

        private async Task Next()
        {
            if (SelectedMfaAuth == null)
            {
                ErrorText = Resources.PleaseSelectAnOption;
                return;
            }
            if (await RunBusy(() => DataService.SendMfaCode(_signIn.MfaToken, SelectedMfaAuth, default)))
            {
                // This is set only after the send succeeds, so the code-entry page sees the
                // authenticator the code was actually sent to.
                _signIn.SelectedAuthenticator = SelectedMfaAuth;
                await NavigationService.Navigate<MFACodeEntryViewModel, MfaSignIn>(_signIn);
            }
        }
    }
}
