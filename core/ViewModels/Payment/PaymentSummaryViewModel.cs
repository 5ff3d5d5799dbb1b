/*
 * Prepare takes the payment built on the earlier steps, then Initialize loads the membership and
 * prefills the receipt email and mobile from the signed-in person. Submit checks the terms and any
 * receipt channel that is switched on, then charges the card. On approval it records the payment
 * against the membership, so PaymentResultResponse and ReferenceText fill in on this same page; a
 * decline navigates away with the gateway's text instead.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.Services.Api;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>
    /// Reviews the payment, then charges the card through the payment gateway: an approved charge
    /// is applied to the membership and its receipt shown here, a declined one goes to the
    /// unsuccessful page.
    /// </summary>
    public class PaymentSummaryViewModel : BaseViewModel<PaymentModel>
    {
        private Models.Membership _membership;
        private PaymentResult _paymentResultResponse;
        private bool _sendEmail;
        private bool _sendSms;
        private string _emailAddress;
        private string _mobileNumber;
        private bool _hasAcceptedTerms;

        public PaymentSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MakeAPayment;
            Steps = PaymentIntroViewModel.PaymentSteps;
            CurrentStep = 4;
        }

        /// <summary>
        /// Prepare replaces it with the navigation parameter; Amount and NewPayToDateString read it
        /// on every get rather than keeping their own values.
        /// </summary>
        public PaymentModel Model { get; private set; } = new PaymentModel();

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        /// <summary>The applied payment; the page shows its receipt once this is set.</summary>
        public PaymentResult PaymentResultResponse { get => _paymentResultResponse; set => SetProperty(ref _paymentResultResponse, value); }

        public decimal? Amount => Model.Amount;

        public string NewPayToDateString => Model.NewPayToDateString;

        public bool SendEmail { get => _sendEmail; set => SetProperty(ref _sendEmail, value); }
        public bool SendSms { get => _sendSms; set => SetProperty(ref _sendSms, value); }
        public string EmailAddress { get => _emailAddress; set => SetProperty(ref _emailAddress, value); }
        public string MobileNumber { get => _mobileNumber; set => SetProperty(ref _mobileNumber, value); }

        public string TermsText => Resources.PaymentTermsHtml;
        public string PaymentTermsText => Resources.IAgreeWithTheAboveTerms;
        public bool HasAcceptedTerms { get => _hasAcceptedTerms; set => SetProperty(ref _hasAcceptedTerms, value); }

        /// <summary>
        /// Formats the receipt number into the receipt text, or is null before a payment is
        /// recorded. It has no backing field, so Submit raises its change itself after setting
        /// PaymentResultResponse.
        /// </summary>
        public string ReferenceText => PaymentResultResponse == null ? null : string.Format(Resources.PaymentReceiptText, PaymentResultResponse.ReceiptNumber);

        /// <summary>
        /// Hands this page's Model to the amount update page, which closes back here once its
        /// amount is applied.
        /// </summary>
        public IMvxAsyncCommand EditAmountCommand => new MvxAsyncCommand(() => NavigationService.Navigate<PaymentUpdateAmountViewModel, PaymentModel>(Model));

        public IMvxAsyncCommand EditNewPaidDateCommand => new MvxAsyncCommand(() => NavigationService.Navigate<PaymentUpdateByDateViewModel, PaymentModel>(Model));

        public IMvxAsyncCommand SubmitCommand => new MvxAsyncCommand(Submit);

        public override void Prepare(PaymentModel parameter)
        {
            Model = parameter;
        }

        /// <summary>The membership, and the signed-in person's email and mobile to send the receipt to.</summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                // ChosenPerson can yield null here, and the null-conditionals then leave both
                // contacts null; Submit rejects a null contact only when its receipt channel is
                // switched on.
                var person = Membership.ChosenPerson(personId);
                EmailAddress = person?.EmailAddress;
                MobileNumber = person?.MobileNumber;
            });
        }

        private async Task Submit()
        {
            // Only the first failing check sets ErrorText. With the terms accepted, email on with
            // a bad address and SMS on with a bad number, only the email message shows. A channel
            // that is off is not checked.
            ErrorText = !HasAcceptedTerms ? Resources.PaymentTermsRequired
                : SendEmail && !Validation.IsValidEmail(EmailAddress) ? Resources.PaymentReceiptEmailInvalid
                : SendSms && !Validation.IsValidMobile(MobileNumber) ? Resources.PaymentReceiptMobileInvalid
                : null;
            if (ErrorText != null)
            {
                return;
            }

            CardPaymentResult charge = null;
            var done = await RunBusy(async () =>
            {
                // A null Membership sends a null membership id, and a null amount is charged as 0.
                charge = await DataService.ChargeCard(new CardPaymentRequest(Membership?.MembershipId, Model.Amount ?? 0, Model.CardHolderName, Model.CardNumber, Model.CardExpiryDate, Model.CardCvv), default);
                if (charge.Approved)
                {
                    // When no new paid-to date was chosen, the current PaidTo is recorded. A
                    // receipt contact is trimmed when its channel is on and sent as null when it
                    // is off.
                    var record = new PaymentRecord(charge.ReceiptNumber, Model.Amount ?? 0, Model.NewPaidTo ?? Model.PaidTo, SendEmail ? EmailAddress.Trim() : null, SendSms ? MobileNumber.Trim() : null);
                    PaymentResultResponse = await DataService.RecordPayment(record, default);
                    RaisePropertyChanged(nameof(ReferenceText));
                }
            });
            // charge is read only when RunBusy reports done. An approved charge stays on this
            // page; a declined one passes the gateway's text to the unsuccessful page.
            if (done && !charge.Approved)
            {
                await NavigationService.Navigate<PaymentUnsuccessfulViewModel, string>(charge.ResponseText);
            }
        }
    }
}
