using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// The start of the add people flow, and of each further person: who is being added, which
    /// picks the details page that follows.
    /// </summary>
    public class RelationshipQuestionViewModel : AddPeopleFlowViewModel
    {
        public RelationshipQuestionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleWhoAreYouAdding;
            NextCommand = new MvxAsyncCommand(() =>
            {
                Request.NewPerson = new AddMembershipPeoplePerson
                {
                    AddPeopleType = SelectedType,
                    EffectiveDate = SelectedType == AddPeopleType.NewBorn ? null : DateTime.Today,
                };
                return SelectedType switch
                {
                    AddPeopleType.SpousePartner => GoTo<SpousePartnerViewModel>(),
                    AddPeopleType.Dependant => GoTo<DependantDetailViewModel>(),
                    _ => GoTo<NewBornDetailViewModel>(),
                };
            });
            ExitCommand = new MvxAsyncCommand(() => NavigationService.Navigate<MembersViewModel>());
        }

        public AddPeopleType[] Relationships { get; } = { AddPeopleType.SpousePartner, AddPeopleType.Dependant, AddPeopleType.NewBorn };

        public int MaximumNewbornAgeMonths => Rules.MaximumNewbornAgeMonths;

        public int MaxDependentAge => Rules.MaxDependentAge;

        public string AddPersonDependentText => Resources.AddPeopleSomeoneElseHelp;

        public AddPeopleType SelectedType { get; set; }

        public IMvxAsyncCommand NextCommand { get; }

        /// <summary>Leaves the flow for the people covered.</summary>
        public IMvxAsyncCommand ExitCommand { get; }

        /// <summary>The flow starts here with the fund's rules, unless it is adding another person.</summary>
        public override async Task Initialize()
        {
            IsInitialised = true;
            if (Request.Rules == null)
            {
                await RunBusy(async () => Request.Rules = await DataService.GetAddPeopleRules(default));
            }
        }
    }
}
