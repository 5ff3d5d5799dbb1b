/*
 * Shared state and checks for the bank account forms: each field and its error notify the view,
 * and setting the BSB starts a branch lookup that is not awaited. LookUpBsb clears the BSB
 * messages and skips a BSB of the wrong form. It shows the branch or the lookup's error only if
 * the field still holds the BSB it looked up. A derived page calls LoadAccounts to fill the two
 * membership accounts, which turns on the copy options. It calls ValidateBankAccount to check the
 * fields behind EnteredBankAccount.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>
    /// The bank account form the account pages share: account name, BSB and number, each with its
    /// error, the BSB's branch shown once it is found, and the membership's two accounts to copy from.
    /// </summary>
    public abstract class BankAccountViewModel : BaseViewModel
    {
        private string _ddAccountName;
        private string _ddAccountNameErrorMessage;
        private string _ddAccountBsb;
        private string _ddAccountBsbErrorMessage;
        private string _ddAccountBsbSuccessMessage;
        private string _ddAccountNumber;
        private string _ddAccountNumberErrorMessage;
        private ContributionAccount _contributionAccount;
        private BenefitAccount _benefitAccount;

        protected BankAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            // A missing account or bank account gives null, which Fill ignores, so the command
            // then does nothing.
            MakeSameContributionAccountCommand = new MvxAsyncCommand(() => Fill(ContributionAccount?.BankAccount));
            MakeSameBenefitAccountCommand = new MvxAsyncCommand(() => Fill(BenefitAccount?.BankAccount));
        }

        public string DDAccountName { get => _ddAccountName; set => SetProperty(ref _ddAccountName, value); }

        public string DDAccountNameErrorMessage { get => _ddAccountNameErrorMessage; set => SetProperty(ref _ddAccountNameErrorMessage, value); }

        /// <summary>Setting a BSB of the right form looks up its branch.</summary>
        public string DDAccountBsb
        {
            get => _ddAccountBsb;
            set
            {
                // SetProperty reports a change only when the value differs, so setting the same
                // BSB again starts no new lookup.
                if (SetProperty(ref _ddAccountBsb, value))
                {
                    // The task is discarded; LookUpBsb catches failures of the lookup call itself.
                    _ = LookUpBsb(value);
                }
            }
        }

        public string DDAccountBsbErrorMessage { get => _ddAccountBsbErrorMessage; set => SetProperty(ref _ddAccountBsbErrorMessage, value); }

        /// <summary>The bank and branch of the BSB entered.</summary>
        public string DDAccountBsbSuccessMessage { get => _ddAccountBsbSuccessMessage; set => SetProperty(ref _ddAccountBsbSuccessMessage, value); }

        public string DDAccountNumber { get => _ddAccountNumber; set => SetProperty(ref _ddAccountNumber, value); }

        public string DDAccountNumberErrorMessage { get => _ddAccountNumberErrorMessage; set => SetProperty(ref _ddAccountNumberErrorMessage, value); }

        public ContributionAccount ContributionAccount
        {
            get => _contributionAccount;
            protected set
            {
                SetProperty(ref _contributionAccount, value);
                // The show flag is computed from this account, so its change is raised here for
                // the view to update.
                RaisePropertyChanged(nameof(ShowMakeSameContributionLabel));
            }
        }

        public BenefitAccount BenefitAccount
        {
            get => _benefitAccount;
            protected set
            {
                SetProperty(ref _benefitAccount, value);
                // Same as for the contribution account: the benefit show flag is derived, so it is
                // raised by hand.
                RaisePropertyChanged(nameof(ShowMakeSameBenefitLabel));
            }
        }

        /// <summary>Premiums are paid by direct debit, so that bank account can be copied.</summary>
        public bool ShowMakeSameContributionLabel => ContributionAccount?.AccountType == AccountType.DirectDebit && ContributionAccount.BankAccount != null;

        public bool ShowMakeSameBenefitLabel => BenefitAccount?.BankAccount != null;

        /// <summary>Fills the form with the contribution account's bank details.</summary>
        public IMvxAsyncCommand MakeSameContributionAccountCommand { get; }

        /// <summary>Fills the form with the benefit account's bank details.</summary>
        public IMvxAsyncCommand MakeSameBenefitAccountCommand { get; }

        /// <summary>The bank details as entered.</summary>
        protected BankAccount EnteredBankAccount => new BankAccount { AccountName = DDAccountName?.Trim(), Bsb = DDAccountBsb?.Trim(), AccountNumber = DDAccountNumber?.Trim() };

        /// <summary>
        /// The contribution account is read first; if that call fails, the benefit account is not
        /// read.
        /// </summary>
        protected async Task LoadAccounts()
        {
            ContributionAccount = await DataService.GetContributionAccount(default);
            BenefitAccount = await DataService.GetBenefitAccount(default);
        }

        protected Task Fill(BankAccount account)
        {
            if (account != null)
            {
                DDAccountName = account.AccountName;
                // Setting the BSB through its property starts a lookup for it, just as typing one
                // would.
                DDAccountBsb = account.Bsb;
                DDAccountNumber = account.AccountNumber;
            }
            return Task.CompletedTask;
        }

        /// <summary>Checks the three fields, setting each one's error; true when all are right.</summary>
        protected bool ValidateBankAccount()
        {
            DDAccountNameErrorMessage = Validation.IsValidAccountName(DDAccountName) ? null : Resources.DDAccountNameInvalid;
            // The BSB error is only set here, never cleared, because LookUpBsb owns it. A
            // well-formed BSB whose lookup failed keeps that error and so still fails the check
            // below.
            if (!Validation.IsValidBsb(DDAccountBsb))
            {
                DDAccountBsbErrorMessage = Resources.DDAccountBsbInvalid;
            }
            DDAccountNumberErrorMessage = Validation.IsValidAccountNumber(DDAccountNumber) ? null : Resources.DDAccountNumberInvalid;
            return DDAccountNameErrorMessage == null && DDAccountBsbErrorMessage == null && DDAccountNumberErrorMessage == null;
        }

        private async Task LookUpBsb(string bsb)
        {
            // Clearing both messages first keeps an old branch or error from showing beside a BSB
            // that has since changed.
            DDAccountBsbErrorMessage = null;
            DDAccountBsbSuccessMessage = null;
            if (!Validation.IsValidBsb(bsb))
            {
                return;
            }
            try
            {
                var branch = await DataService.GetBsbBranch(bsb.Trim(), default);
                // If the BSB changed while this call was out, say it was retyped before the reply
                // came, the field no longer equals bsb. This stale result is then dropped.
                if (bsb == DDAccountBsb)
                {
                    DDAccountBsbSuccessMessage = branch.ToString();
                }
            }
            catch (Exception exception)
            {
                if (bsb == DDAccountBsb)
                {
                    DDAccountBsbErrorMessage = GetErrorText(exception);
                }
            }
        }
    }
}
