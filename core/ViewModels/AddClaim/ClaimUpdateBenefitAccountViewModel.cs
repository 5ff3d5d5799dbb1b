using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    /// <summary>
    /// A claim step for a policy holder with no benefit account: the account the claim's benefit is
    /// paid into is set up here before the claim goes on.
    /// </summary>
    public class ClaimUpdateBenefitAccountViewModel : BankAccountViewModel, IMvxViewModel<AddClaimModel>
    {
        public ClaimUpdateBenefitAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SubmitClaim;
            Subtitle = Resources.BenefitAccount;
            Steps = IntroViewModel.FlowSteps;
            CurrentStep = 1;
            UpdateCommand = new MvxAsyncCommand(Update);
        }

        public AddClaimModel Model { get; private set; } = new AddClaimModel();

        /// <summary>Saves the bank details as the benefit account, then goes on with the claim.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public void Prepare(AddClaimModel parameter)
        {
            Model = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(LoadAccounts);
        }

        private async Task Update()
        {
            if (ValidateBankAccount()
                && await RunBusy(() => DataService.UpdateBenefitAccount(new BenefitAccount { BankAccount = EnteredBankAccount }, default)))
            {
                await NavigationService.Navigate<ClaimTypeViewModel, AddClaimModel>(Model);
            }
        }
    }
}
