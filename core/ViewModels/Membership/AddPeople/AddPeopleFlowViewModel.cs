using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// A page of the add people flow: it is handed the flow's request, works on the person being
    /// entered, and hands the request on to the next page.
    /// </summary>
    public abstract class AddPeopleFlowViewModel : BaseViewModel<AddMembershipPeopleRequest>
    {
        protected AddPeopleFlowViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.AddPeopleTitle;
        }

        public AddMembershipPeopleRequest Request { get; private set; } = new AddMembershipPeopleRequest();

        public AddMembershipPeoplePerson NewPerson => Request.NewPerson;

        public AddPeopleRules Rules => Request.Rules ?? new AddPeopleRules();

        public override void Prepare(AddMembershipPeopleRequest parameter) => Request = parameter;

        /// <summary>Opened without the flow (the page was reloaded), the flow starts again.</summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if (Request.Rules == null)
            {
                await NavigationService.Navigate<RelationshipQuestionViewModel>();
            }
        }

        /// <summary>An adult dependant, who is asked whether they study full time.</summary>
        protected bool IsAdultDependant => NewPerson.AddPeopleType == AddPeopleType.Dependant && NewPerson.Age >= DashboardViewModel.DependantReviewAge;

        protected Task GoTo<TViewModel>() where TViewModel : IMvxViewModel<AddMembershipPeopleRequest> =>
            NavigationService.Navigate<TViewModel, AddMembershipPeopleRequest>(Request);

        /// <summary>
        /// The page after the given one of a person's pages (details, student declaration,
        /// Medicare, previous fund): the next one the answers call for, then the summary.
        /// </summary>
        protected Task GoOnFrom(int page)
        {
            if (page < 1 && IsAdultDependant && NewPerson.IsStudent)
            {
                return GoTo<StudentDeclarationViewModel>();
            }
            if (page < 2 && NewPerson.HaveMedicare)
            {
                return GoTo<MedicareDetailsViewModel>();
            }
            if (page < 3 && NewPerson.TransferringHealthFund)
            {
                return GoTo<PreviousHealthFundDetailsViewModel>();
            }
            return GoTo<SummaryOfNewPersonViewModel>();
        }
    }
}
