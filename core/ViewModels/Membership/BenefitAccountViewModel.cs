/*
 * Shows the benefit account and whether the signed-in person may change it. Load reads the
 * membership for that permission and the suspended flag, then reads the account. It runs at start
 * and again each time the page reappears, and the edit command opens the update page.
 */
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The bank account claim benefits are paid into.</summary>
    public class BenefitAccountViewModel : BaseViewModel
    {
        private BenefitAccount _benefitAccount;
        private bool _canEdit;

        public BenefitAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.BenefitAccount;
            EditPaymentDetailsCommand = new MvxAsyncCommand(() => NavigationService.Navigate<UpdateBenefitAccountViewModel>());
        }

        public BenefitAccount BenefitAccount { get => _benefitAccount; set => SetProperty(ref _benefitAccount, value); }

        /// <summary>Only the policy holder may change the benefit account.</summary>
        public bool CanEdit { get => _canEdit; set => SetProperty(ref _canEdit, value); }

        public IMvxAsyncCommand EditPaymentDetailsCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(Load);
        }

        /// <summary>Back from the update page, the page shows what was saved.</summary>
        protected override void OnReappearing()
        {
            // Not awaited, since this override returns nothing to await.
            _ = RunBusy(Load);
        }

        private async Task Load()
        {
            var membership = await DataService.GetMembership(default);
            var personId = await UserSettings.GetPersonId();
            // True only when the signed-in person's id matches a policy holder; no matching person
            // gives false.
            CanEdit = membership.People.Any(person => person.PersonId == personId && person.IsPolicyHolder);
            IsMembershipSuspended = membership.IsSuspended;
            BenefitAccount = await DataService.GetBenefitAccount(default);
        }
    }
}
