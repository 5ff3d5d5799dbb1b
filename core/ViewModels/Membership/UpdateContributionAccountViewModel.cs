/*
 * Lets the member switch premium payments between a bank account, whose fields and checks come
 * from BankAccountViewModel, and a credit card, then check and save the chosen form. Initialize
 * loads the accounts and fills the bank fields, and it also switches to the card form when the
 * current contribution account is a card. The two terms commands and Update share the terms state:
 * opening the terms sets _hasReadTerms, and ticking sets HasAcceptedTerms. Update saves only when
 * both are set and the chosen form passes its checks. A saved bank account is also sent as the
 * benefit account when the member ticks that box.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>
    /// Changes how premiums are paid, by direct debit from a bank account or by credit card; the
    /// direct debit terms must be read and agreed to, and a bank account may be saved as the benefit
    /// account too.
    /// </summary>
    public class UpdateContributionAccountViewModel : BankAccountViewModel
    {
        private readonly ICreditCardHelper _creditCardHelper;
        /// <summary>
        /// The page opens on the bank account form, and Initialize changes this only when the
        /// stored account is a credit card.
        /// </summary>
        private AccountType _currentAccountType = AccountType.DebitAccount;
        private bool _hasAcceptedUpdateBenefitAccount;
        private string _creditCardHolderName;
        private string _creditCardHolderNameErrorMessage;
        private string _creditCardNumber;
        private string _creditCardNumberErrorMessage;
        private string _creditCardExpiryDate;
        private string _creditCardExpiryDateErrorMessage;
        private bool _hasAcceptedTerms;
        /// <summary>
        /// Only ViewTermsAndConditionsCommand sets this, and nothing here clears it, so opening the
        /// terms once counts for the rest of the page's life.
        /// </summary>
        private bool _hasReadTerms;
        private bool _showYouMustAgreeTermConditionErrror;
        private bool _showPleaseReadTermConditionErrror;

        public UpdateContributionAccountViewModel(IBvmConstructor bvmConstructor, ICreditCardHelper creditCardHelper) : base(bvmConstructor)
        {
            _creditCardHelper = creditCardHelper;
            Title = Resources.ContributionAccount;
            Subtitle = Resources.UpdateContributionAccount;
            UpdateCommand = new MvxAsyncCommand(Update);
            AcceptTermsCommand = new MvxCommand<bool>(accepted =>
            {
                HasAcceptedTerms = accepted;
                // Ticking clears a shown "must agree" error: true & !true gives false. Unticking
                // leaves the flag as it was, so only Update can turn the error on.
                ShowYouMustAgreeTermConditionErrror &= !accepted;
            });
            ViewTermsAndConditionsCommand = new MvxAsyncCommand(async () =>
            {
                // The flag is set before navigating, so the terms count as read even when the
                // member comes straight back.
                _hasReadTerms = true;
                ShowPleaseReadTermConditionErrror = false;
                await NavigationService.Navigate<TermsAndConditionsViewModel>();
            });
        }

        public AccountType CurrentAccountType
        {
            get => _currentAccountType;
            set
            {
                SetProperty(ref _currentAccountType, value);
                // The tick box is derived from the account type, and SetProperty only notifies
                // CurrentAccountType, so the tick box must be raised here by hand.
                RaisePropertyChanged(nameof(ShowAlsoUpdateBenefitTickBox));
            }
        }

        /// <summary>A bank account for premiums may be saved as the benefit account as well.</summary>
        public bool ShowAlsoUpdateBenefitTickBox => CurrentAccountType == AccountType.DebitAccount;

        public bool HasAcceptedUpdateBenefitAccount { get => _hasAcceptedUpdateBenefitAccount; set => SetProperty(ref _hasAcceptedUpdateBenefitAccount, value); }

        public string CreditCardHolderName { get => _creditCardHolderName; set => SetProperty(ref _creditCardHolderName, value); }

        public string CreditCardHolderNameErrorMessage { get => _creditCardHolderNameErrorMessage; set => SetProperty(ref _creditCardHolderNameErrorMessage, value); }

        public string CreditCardNumber
        {
            get => _creditCardNumber;
            set
            {
                SetProperty(ref _creditCardNumber, value);
                // The card type is computed from the number, so it is raised here to update the
                // card icon as the number changes.
                RaisePropertyChanged(nameof(CreditCardType));
            }
        }

        public string CreditCardNumberErrorMessage { get => _creditCardNumberErrorMessage; set => SetProperty(ref _creditCardNumberErrorMessage, value); }

        /// <summary>The card's scheme, from the number's first digits, shown as the field's icon.</summary>
        public EntryIconType CreditCardType => _creditCardHelper.CardType(CreditCardNumber);

        /// <summary>"MM/YY".</summary>
        public string CreditCardExpiryDate { get => _creditCardExpiryDate; set => SetProperty(ref _creditCardExpiryDate, value); }

        public string CreditCardExpiryDateErrorMessage { get => _creditCardExpiryDateErrorMessage; set => SetProperty(ref _creditCardExpiryDateErrorMessage, value); }

        public bool HasAcceptedTerms { get => _hasAcceptedTerms; set => SetProperty(ref _hasAcceptedTerms, value); }

        public bool ShowYouMustAgreeTermConditionErrror { get => _showYouMustAgreeTermConditionErrror; set => SetProperty(ref _showYouMustAgreeTermConditionErrror, value); }

        /// <summary>The terms were agreed to without being opened.</summary>
        public bool ShowPleaseReadTermConditionErrror { get => _showPleaseReadTermConditionErrror; set => SetProperty(ref _showPleaseReadTermConditionErrror, value); }

        public IMvxCommand<bool> AcceptTermsCommand { get; }

        /// <summary>Opens the terms, which counts as reading them.</summary>
        public IMvxAsyncCommand ViewTermsAndConditionsCommand { get; }

        /// <summary>Saves the account once its details are right and the terms read and agreed to, and goes back.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                await LoadAccounts();
                // With no contribution account loaded, the null check fails and the page stays on
                // the bank form.
                if (ContributionAccount?.AccountType == AccountType.CreditCard)
                {
                    CurrentAccountType = AccountType.CreditCard;
                    CreditCardHolderName = ContributionAccount.CreditCard?.CardHolderName;
                }
                // The bank fields are filled for both forms, so a member who switches away from
                // the card form sees any bank account held.
                await Fill(ContributionAccount?.BankAccount);
            });
        }

        private bool ValidateCreditCard()
        {
            // All three fields are checked on every call, so every error message is refreshed
            // together rather than stopping at the first. Each helper result counts as valid only
            // when it is null.
            CreditCardHolderNameErrorMessage = string.IsNullOrWhiteSpace(CreditCardHolderName) ? Resources.CreditCardHolderNameRequired : null;
            CreditCardNumberErrorMessage = _creditCardHelper.CardNumberError(CreditCardNumber);
            CreditCardExpiryDateErrorMessage = _creditCardHelper.ExpiryDateError(CreditCardExpiryDate, DateTime.Today);
            return CreditCardHolderNameErrorMessage == null && CreditCardNumberErrorMessage == null && CreditCardExpiryDateErrorMessage == null;
        }

        private async Task Update()
        {
            var isCard = CurrentAccountType == AccountType.CreditCard;
            var isValid = isCard ? ValidateCreditCard() : ValidateBankAccount();
            // Both terms errors are set before returning, so all problems show at once. The
            // "please read" error shows only once the terms are agreed to, so at most one of the
            // two shows. For example, agreed but never opened gives "must agree" false and "please
            // read" true.
            ShowYouMustAgreeTermConditionErrror = !HasAcceptedTerms;
            ShowPleaseReadTermConditionErrror = HasAcceptedTerms && !_hasReadTerms;
            if (!isValid || !HasAcceptedTerms || !_hasReadTerms)
            {
                return;
            }
            // The card is saved with the holder name and expiry trimmed and the number reduced to
            // its digits by CreditCardHelper.Digits.
            var account = isCard
                ? new ContributionAccount
                {
                    AccountType = AccountType.CreditCard,
                    CreditCard = new CreditCard { CardHolderName = CreditCardHolderName.Trim(), CardNumber = CreditCardHelper.Digits(CreditCardNumber), ExpiryDate = CreditCardExpiryDate.Trim() },
                }
                : new ContributionAccount { AccountType = AccountType.DirectDebit, BankAccount = EnteredBankAccount };
            // The benefit update runs after the contribution update, so it is not tried if the
            // first call throws. The page closes only when RunBusy reports success.
            var saved = await RunBusy(async () =>
            {
                await DataService.UpdateContributionAccount(account, default);
                // The isCard check matters because HasAcceptedUpdateBenefitAccount can still be
                // true from before a switch to the card form hid the tick box.
                if (!isCard && HasAcceptedUpdateBenefitAccount)
                {
                    await DataService.UpdateBenefitAccount(new BenefitAccount { BankAccount = account.BankAccount }, default);
                }
            });
            if (saved)
            {
                await NavigationService.Close(this);
            }
        }
    }
}
