/*
 * Shows the assembled transfer request as the last step of the flow. Each part has a command that
 * opens a page to change only that part and then closes back here. Sending needs consent when the
 * signed-in person is not the dependant. The consent flag is copied onto the request, the request
 * is submitted, and it is handed to the success page only when the call succeeds.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// The transfer request to check, each part with its update page, and its sending. A member
    /// asking for someone else consents to the fund contacting them first.
    /// </summary>
    public class DependantTransferCoverSummaryViewModel : TransferCoverFlowViewModel
    {
        private bool _showConsent;
        private bool _hasAcceptedConsent;
        private string _consentErrorMessage;

        /// <summary>
        /// Step 4, the last numbered step of the transfer flow.
        /// </summary>
        public DependantTransferCoverSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor, 4)
        {
            // The shared Next button reads as Submit on this page.
            NextButtonText = Resources.Submit;
            SubmitCommand = new MvxAsyncCommand(Submit);
            // Every update page receives this same request object and writes its field into it
            // before closing. The change is therefore already in the request when this page is
            // back on top.
            UpdatePhoneNumberCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverUpdatePhoneViewModel, TransferCoverDetails>(TransferCoverDetails));
            UpdateEmailCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverUpdateEmailViewModel, TransferCoverDetails>(TransferCoverDetails));
            UpdateAddressCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverUpdateAddressViewModel, TransferCoverDetails>(TransferCoverDetails));
            UpdateCoverTypeCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverUpdateCoverTypeViewModel, TransferCoverDetails>(TransferCoverDetails));
            UpdateCoverStartDateCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverUpdateCoverStartViewModel, TransferCoverDetails>(TransferCoverDetails));
        }

        /// <summary>
        /// The address page sets Address in the forward flow, so a null address hides the address
        /// and cover sections.
        /// </summary>
        public bool ShowAddressAndCoverDetails => TransferCoverDetails.Address != null;

        /// <summary>Shown unless the signed-in person is the dependant.</summary>
        public bool ShowConsent { get => _showConsent; set => SetProperty(ref _showConsent, value); }

        public bool HasAcceptedConsent { get => _hasAcceptedConsent; set => SetProperty(ref _hasAcceptedConsent, value); }

        public string ConsentErrorMessage { get => _consentErrorMessage; set => SetProperty(ref _consentErrorMessage, value); }

        public IMvxAsyncCommand SubmitCommand { get; }
        public IMvxAsyncCommand UpdatePhoneNumberCommand { get; }
        public IMvxAsyncCommand UpdateEmailCommand { get; }
        public IMvxAsyncCommand UpdateAddressCommand { get; }
        public IMvxAsyncCommand UpdateCoverTypeCommand { get; }
        public IMvxAsyncCommand UpdateCoverStartDateCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The stored signed-in person id is compared with the dependant's id. A null Person
            // gives a null id, which matches only a null stored id.
            ShowConsent = await UserSettings.GetPersonId() != TransferCoverDetails.Person?.PersonId;
        }

        private async Task Submit()
        {
            // When consent is not shown, the message is cleared and the check passes. When consent
            // is shown but not ticked, sending stops here and the error appears.
            ConsentErrorMessage = ShowConsent && !HasAcceptedConsent ? Resources.TransferCoverConsentRequired : null;
            if (ConsentErrorMessage != null)
            {
                return;
            }
            // When the dependant is the one signed in, the hidden box stays at its default of
            // false, and that false value is what gets sent.
            TransferCoverDetails.HasConsent = HasAcceptedConsent;
            // The success page opens only when RunBusy yields true. Otherwise this page stays open
            // with the request intact, so it can be sent again.
            if (await RunBusy(() => DataService.SubmitTransferRequest(TransferCoverDetails, default)))
            {
                await NavigationService.Navigate<DependantTransferCoverSuccessViewModel, TransferCoverDetails>(TransferCoverDetails);
            }
        }
    }
}
