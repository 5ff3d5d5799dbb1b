/*
 * Builds the review of an add-people request. Initialize reads the covered people and works out,
 * for each distinct start date of the new people, who will be covered from that date and the
 * membership class this makes. Submit first needs the Medicare answer and the declaration. It then
 * puts them and the card requests on the request and sends it. Only on success does it set the
 * success state and load the plan to show the next payment and any arrears.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// The cover the membership will have with the new people, the Medicare question and the
    /// declaration; submitting adds the people and the page then shows its success.
    /// </summary>
    public class AddPeopleReviewViewModel : AddPeopleFlowViewModel
    {
        private List<AddMembershipPeopleCoverDetail> _coverChanges = new List<AddMembershipPeopleCoverDetail>();
        private List<(int, string)> _membersRequestingCards = new List<(int, string)>();
        private bool _successUpdated;
        private string _nextPaymentAmountText;
        private string _arrearText;
        private string _pleaseConfirmEligibility;
        private string _youMustConfirmDeclarationBeforeProceeding;

        public AddPeopleReviewViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleReviewSubtitle;
            NextCommand = new MvxAsyncCommand(Submit);
            BackToPeopleCoveredCommand = new MvxAsyncCommand(() => NavigationService.Navigate<MembersViewModel>());
        }

        /// <summary>The cover from each new person's start date on.</summary>
        public List<AddMembershipPeopleCoverDetail> CoverChanges { get => _coverChanges; set => SetProperty(ref _coverChanges, value); }

        public TextContent Content { get; } = new TextContent { Text = Resources.AddPeopleReviewContent };

        /// <summary>
        /// Null until the member answers; Submit treats null as unanswered and stops, while false
        /// shows the rebate message.
        /// </summary>
        public bool? AllMembersEligibleForMedicare { get; set; }

        public bool ShowRebateMessage => AllMembersEligibleForMedicare == false;

        public string PleaseConfirmEligibility { get => _pleaseConfirmEligibility; set => SetProperty(ref _pleaseConfirmEligibility, value); }

        public bool HasAcceptedTerm { get; set; }

        public string YouMustConfirmDeclarationBeforeProceeding { get => _youMustConfirmDeclarationBeforeProceeding; set => SetProperty(ref _youMustConfirmDeclarationBeforeProceeding, value); }

        /// <summary>The people already covered who may ask for a new card: id and name.</summary>
        public List<(int, string)> MembersRequestingCards { get => _membersRequestingCards; set => SetProperty(ref _membersRequestingCards, value); }

        /// <summary>
        /// Ids of card requests; Submit copies this list with ToList, so the request sent holds its
        /// own list.
        /// </summary>
        public List<int> MembersRequestingCardsRequest { get; } = new List<int>();

        public IMvxAsyncCommand NextCommand { get; }

        /// <summary>
        /// Becomes true only after AddPeople reports success, before the plan is loaded.
        /// </summary>
        public bool SuccessUpdated { get => _successUpdated; set => SetProperty(ref _successUpdated, value); }

        public string SuccessTitle => Resources.AddPeopleSuccessTitle;

        public string SuccessSubTitle => Resources.AddPeopleSuccessSubtitle;

        /// <summary>
        /// Both empty and null hide the message; Submit sets the text to null when the plan has no
        /// next contribution date.
        /// </summary>
        public bool ShowNextPaymentMessage => !string.IsNullOrEmpty(NextPaymentAmountText);

        public string NextPaymentAmountText { get => _nextPaymentAmountText; set => SetProperty(ref _nextPaymentAmountText, value); }

        /// <summary>A partner added does not claim the rebate through the membership until they register.</summary>
        public bool ShouldShowNonDependantWarning => Request.People.Any(person => person.AddPeopleType == AddPeopleType.SpousePartner && !person.IsRebateApplicant);

        /// <summary>Set when premiums are not paid up to today.</summary>
        public string ArrearText { get => _arrearText; set => SetProperty(ref _arrearText, value); }

        public double IsArrearAmount => 0;

        public IMvxAsyncCommand BackToPeopleCoveredCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var covered = (await DataService.GetMembership(default)).CoveredPeople;
                var current = covered.Select(person => new AddMembershipPeoplePerson
                {
                    GivenName = person.GivenName,
                    Surname = person.Surname,
                    AddPeopleType = person.IsDependant ? AddPeopleType.Dependant : AddPeopleType.SpousePartner,
                    IsNew = false,
                }).ToList();
                // One entry per distinct start date, in date order, and each person counts from
                // their own date on, so a later entry includes everyone from earlier ones. Two new
                // people starting on different days give two entries: the first has the current
                // people plus the earlier starter, the second has everyone. EffectiveDate.Value
                // needs every new person to have a start date, which the details page requires
                // before going on.
                CoverChanges = Request.People.Select(person => person.EffectiveDate.Value).Distinct().OrderBy(date => date).Select(date =>
                {
                    var people = current.Concat(Request.People.Where(person => person.EffectiveDate <= date)).ToList();
                    // ClassName gets the number of partners and then the number of everyone else.
                    // A current member who is not a dependant is typed as a partner, so a covered
                    // main member plus a new child gives (1, 1).
                    return new AddMembershipPeopleCoverDetail
                    {
                        EffectiveDate = date,
                        People = people,
                        MembershipClassName = AddMembershipPeopleCoverDetail.ClassName(
                            people.Count(person => person.AddPeopleType == AddPeopleType.SpousePartner),
                            people.Count(person => person.AddPeopleType != AddPeopleType.SpousePartner)),
                    };
                }).ToList();
                MembersRequestingCards = covered.Where(person => !person.IsDependant).Select(person => (person.PersonId, person.FullName)).ToList();
            });
        }

        private async Task Submit()
        {
            // Both messages are set before the check, so every missing answer shows at once;
            // string.Empty clears one that has been answered.
            PleaseConfirmEligibility = AllMembersEligibleForMedicare == null ? Resources.AddPeoplePleaseConfirmEligibility : string.Empty;
            YouMustConfirmDeclarationBeforeProceeding = HasAcceptedTerm ? string.Empty : Resources.YouMustConfirmTheDeclaration;
            if (AllMembersEligibleForMedicare == null || !HasAcceptedTerm)
            {
                return;
            }
            Request.AllMembersEligibleForMedicare = AllMembersEligibleForMedicare;
            Request.MembersRequestingCards = MembersRequestingCardsRequest.ToList();
            // When AddPeople does not succeed, the success state and the plan lookup are skipped.
            if (await RunBusy(() => DataService.AddPeople(Request, default)))
            {
                SuccessUpdated = true;
                // The plan is loaded in its own busy run after SuccessUpdated is set, so the
                // payment texts come from the plan as it stands once the people are added.
                await RunBusy(async () =>
                {
                    var plan = await DataService.GetPlan(default);
                    NextPaymentAmountText = plan.DateNextContribution == null ? null
                        : string.Format(Resources.AddPeopleNextPayment, plan.DateNextContributionString);
                    // Arrears show only when the paid-to date is before today; a null DatePaidTo
                    // compares false and leaves ArrearText null.
                    ArrearText = plan.DatePaidTo < DateTime.Today
                        ? string.Format(Resources.AddPeoplePremiumsInArrears, plan.DatePaidTo.Value.ToString("d MMMM yyyy")) : null;
                });
            }
        }
    }
}
