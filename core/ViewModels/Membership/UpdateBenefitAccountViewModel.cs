/*
 * Edits the bank account that claim benefits are paid into. Initialize loads the accounts and then
 * fills the form with the current benefit account. Update validates the entry, saves it as a new
 * BenefitAccount, and closes the page only on success.
 */
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Changes the bank account claim benefits are paid into.</summary>
    public class UpdateBenefitAccountViewModel : BankAccountViewModel
    {
        public UpdateBenefitAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.BenefitAccount;
            Subtitle = Resources.UpdateBenefitAccount;
            UpdateCommand = new MvxAsyncCommand(Update);
        }

        /// <summary>Saves the bank details once they are right, and goes back.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                // LoadAccounts must finish first, because Fill reads BenefitAccount, which is null
                // until then. With no account, Fill receives null.
                await LoadAccounts();
                await Fill(BenefitAccount?.BankAccount);
            });
        }

        private async Task Update()
        {
            // Validation short-circuits, so an invalid entry never reaches the service. The page
            // closes only when RunBusy reports the save succeeded.
            if (ValidateBankAccount()
                && await RunBusy(() => DataService.UpdateBenefitAccount(new BenefitAccount { BankAccount = EnteredBankAccount }, default)))
            {
                await NavigationService.Close(this);
            }
        }
    }
}
