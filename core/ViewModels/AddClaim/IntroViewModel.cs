using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    /// <summary>
    /// The start of a claim: how to claim online, and whether the member can. Benefits go into the
    /// benefit account; with none set up, the policy holder is sent to add one first, and anyone else
    /// is told only the policy holder can.
    /// </summary>
    public class IntroViewModel : BaseViewModel
    {
        /// <summary>The add claim flow's steps, from the start to the review.</summary>
        public static readonly string[] FlowSteps = { Resources.FlowStepStart, Resources.ClaimType, Resources.FlowStepReceipts, Resources.Reference, Resources.FlowStepReview };

        private bool _showMessage;
        private string _message;
        private bool _hasBenefitAccount;

        public IntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SubmitClaim;
            Steps = FlowSteps;
            CurrentStep = 1;
            NextCommand = new MvxAsyncCommand(Next);
        }

        /// <summary>The claim the next pages build up.</summary>
        public AddClaimModel Model { get; } = new AddClaimModel();

        /// <summary>Set when the member can't claim until the policy holder sets up a benefit account.</summary>
        public bool ShowMessage { get => _showMessage; set => SetProperty(ref _showMessage, value); }

        public string Message { get => _message; set => SetProperty(ref _message, value); }

        public IMvxAsyncCommand NextCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var membership = await DataService.GetMembership(default);
                IsMembershipSuspended = membership.IsSuspended;
                var personId = await UserSettings.GetPersonId();
                var person = membership.ChosenPerson(personId);
                Model.MembershipIdString = membership.MembershipId;
                Model.PersonId = person?.PersonId ?? 0;
                Model.EmailAddress = person?.EmailAddress;
                _hasBenefitAccount = await DataService.GetBenefitAccount(default) != null;
                ShowMessage = !_hasBenefitAccount && person?.IsPolicyHolder != true;
                Message = string.Format(Resources.AddClaimNoBenefitAccountNotPolicyHolderMessage, membership.PolicyHolder?.FullName);
            });
        }

        private Task Next() => _hasBenefitAccount
            ? NavigationService.Navigate<ClaimTypeViewModel, AddClaimModel>(Model)
            : NavigationService.Navigate<ClaimUpdateBenefitAccountViewModel, AddClaimModel>(Model);
    }
}
