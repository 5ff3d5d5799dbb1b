/*
 * Collects and checks card details for a payment before the summary page. Prepare receives the
 * PaymentModel built on earlier steps. Next checks all four fields through ICreditCardHelper; only
 * when none has an error does it write the card details onto that same model and pass it to
 * PaymentSummaryViewModel.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>The card to pay with: each detail is checked before the payment's summary.</summary>
    public class PaymentCreditCardViewModel : BaseViewModel<PaymentModel>
    {
        private readonly ICreditCardHelper _creditCardHelper;
        /// <summary>
        /// Holds an empty model until Prepare swaps in the payment passed from the previous step.
        /// </summary>
        private PaymentModel _model = new PaymentModel();
        private string _creditCardHolderName;
        private string _creditCardHolderNameErrorMessage;
        private string _creditCardNumber;
        private string _creditCardNumberErrorMessage;
        private string _creditCardExpiryDate;
        private string _creditCardExpiryDateErrorMessage;
        private string _creditCardCvv;
        private string _creditCardCvvErrorMessage;

        public PaymentCreditCardViewModel(IBvmConstructor bvmConstructor, ICreditCardHelper creditCardHelper) : base(bvmConstructor)
        {
            _creditCardHelper = creditCardHelper;
            Steps = PaymentIntroViewModel.PaymentSteps;
            // This is the third of the shared payment steps, after the amount and date pages at
            // step 2.
            CurrentStep = 3;
        }

        public string CreditCardHolderName { get => _creditCardHolderName; set => SetProperty(ref _creditCardHolderName, value); }
        public string CreditCardHolderNameErrorMessage { get => _creditCardHolderNameErrorMessage; set => SetProperty(ref _creditCardHolderNameErrorMessage, value); }

        public string CreditCardNumber
        {
            get => _creditCardNumber;
            set
            {
                SetProperty(ref _creditCardNumber, value);
                // The card brand is derived from the number, so the brand property is raised on
                // every change to the number.
                RaisePropertyChanged(nameof(CreditCardType));
            }
        }

        public string CreditCardNumberErrorMessage { get => _creditCardNumberErrorMessage; set => SetProperty(ref _creditCardNumberErrorMessage, value); }

        /// <summary>The card's brand, for the icon at the end of the number.</summary>
        public EntryIconType CreditCardType => _creditCardHelper.CardType(CreditCardNumber);

        public string CreditCardExpiryDate { get => _creditCardExpiryDate; set => SetProperty(ref _creditCardExpiryDate, value); }
        public string CreditCardExpiryDateErrorMessage { get => _creditCardExpiryDateErrorMessage; set => SetProperty(ref _creditCardExpiryDateErrorMessage, value); }
        public string CreditCardCvv { get => _creditCardCvv; set => SetProperty(ref _creditCardCvv, value); }
        public string CreditCardCvvErrorMessage { get => _creditCardCvvErrorMessage; set => SetProperty(ref _creditCardCvvErrorMessage, value); }

        /// <summary>
        /// Each read builds a new command around Next.
        /// </summary>
        public IMvxAsyncCommand NextCommand => new MvxAsyncCommand(Next);

        public override void Prepare(PaymentModel parameter)
        {
            _model = parameter;
        }

        private async Task Next()
        {
            // All four checks run before any return, so every field shows its own error at once
            // rather than only the first.
            CreditCardHolderNameErrorMessage = string.IsNullOrWhiteSpace(CreditCardHolderName) ? Resources.CardHolderNameRequired : null;
            CreditCardNumberErrorMessage = _creditCardHelper.CardNumberError(CreditCardNumber);
            // The expiry is judged against today's date.
            CreditCardExpiryDateErrorMessage = _creditCardHelper.ExpiryDateError(CreditCardExpiryDate, DateTime.Today);
            CreditCardCvvErrorMessage = _creditCardHelper.CvvError(CreditCardCvv);
            if (CreditCardHolderNameErrorMessage != null || CreditCardNumberErrorMessage != null || CreditCardExpiryDateErrorMessage != null || CreditCardCvvErrorMessage != null)
            {
                return;
            }

            // Trimmed values are stored only after all checks pass.
            _model.CardHolderName = CreditCardHolderName.Trim();
            // The full number is kept as digits only, with the helper's masked form stored beside
            // it.
            _model.CardNumber = CreditCardHelper.Digits(CreditCardNumber);
            _model.MaskCardNumber = _creditCardHelper.Mask(CreditCardNumber);
            _model.CardExpiryDate = CreditCardExpiryDate.Trim();
            _model.CardCvv = CreditCardCvv.Trim();
            // The same model instance moves on, now carrying the card details.
            await NavigationService.Navigate<PaymentSummaryViewModel, PaymentModel>(_model);
        }
    }
}
