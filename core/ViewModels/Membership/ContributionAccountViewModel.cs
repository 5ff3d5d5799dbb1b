/*
 * Shows the contribution account and the plan, and decides whether the page offers editing or a
 * notice instead. Load reads the membership for the policy holder and suspended flags, then reads
 * the account and the plan. It runs at start and again on each return to the page, and the edit
 * command opens the update page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The account premiums are paid from, the next debit and the premium.</summary>
    public class ContributionAccountViewModel : BaseViewModel
    {
        private ContributionAccount _contributionAccount;
        private Plan _plan;
        private bool _isPolicyHolder;

        public ContributionAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ContributionAccount;
            EditPaymentDetailsCommand = new MvxAsyncCommand(() => NavigationService.Navigate<UpdateContributionAccountViewModel>());
        }

        public ContributionAccount ContributionAccount { get => _contributionAccount; set => SetProperty(ref _contributionAccount, value); }

        public Plan Plan { get => _plan; set => SetProperty(ref _plan, value); }

        /// <summary>
        /// The contribution details show only once a plan has been loaded.
        /// </summary>
        public bool ShowContributionDetails => Plan != null;

        /// <summary>The policy holder may change a direct debit or credit card online.</summary>
        public bool CanEdit => _isPolicyHolder && ContributionAccount?.AccountType is AccountType.DirectDebit or AccountType.CreditCard;

        /// <summary>Payroll and invoice payments are changed through the fund, which the notice says.</summary>
        private bool IsPaidThroughFund => ContributionAccount?.AccountType is AccountType.Payroll or AccountType.Invoice;

        /// <summary>
        /// Both notice texts are null unless the account is payroll or invoice, so a direct debit,
        /// a credit card or no account gets no notice.
        /// </summary>
        public string InformationTitle => IsPaidThroughFund ? Resources.ContributionAccountNotEditableTitle : null;

        public string InformationMessage => IsPaidThroughFund ? Resources.ContributionAccountNotEditableMessage : null;

        public IMvxAsyncCommand EditPaymentDetailsCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(Load);
        }

        /// <summary>Back from the update pages, the page shows what was saved.</summary>
        protected override void OnReappearing()
        {
            // Not awaited, since this override returns nothing to await.
            _ = RunBusy(Load);
        }

        private async Task Load()
        {
            var membership = await DataService.GetMembership(default);
            var personId = await UserSettings.GetPersonId();
            // Only a policy holder entry with the signed-in person's id counts; with no match the
            // page offers no editing.
            _isPolicyHolder = membership.People.Any(person => person.PersonId == personId && person.IsPolicyHolder);
            IsMembershipSuspended = membership.IsSuspended;
            ContributionAccount = await DataService.GetContributionAccount(default);
            Plan = await DataService.GetPlan(default);
            // Both flags are computed from values this page sets, so their change is raised by
            // hand. _isPolicyHolder is a plain field that notifies nothing.
            RaisePropertyChanged(nameof(ShowContributionDetails));
            RaisePropertyChanged(nameof(CanEdit));
        }
    }
}
