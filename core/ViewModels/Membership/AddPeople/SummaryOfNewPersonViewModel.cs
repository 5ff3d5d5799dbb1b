/*
 * Keeps the request's People list and acts on it. Prepare puts the person just entered into the
 * list. Edit makes a listed person the new person again and opens the details page for their type,
 * and delete takes them out. Next goes to the review only when the list is not empty.
 */
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// The people entered so far, each of whom can be edited or deleted before the review; the
    /// person just entered joins the list here.
    /// </summary>
    public class SummaryOfNewPersonViewModel : AddPeopleFlowViewModel
    {
        public SummaryOfNewPersonViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleSummarySubtitle;
            EditCommand = new MvxAsyncCommand<AddMembershipPeoplePerson>(person =>
            {
                Request.NewPerson = person;
                // Any type other than spouse/partner or dependant opens the newborn page, the same
                // routing RelationshipQuestionViewModel uses for a new person.
                return person.AddPeopleType switch
                {
                    AddPeopleType.SpousePartner => GoTo<SpousePartnerViewModel>(),
                    AddPeopleType.Dependant => GoTo<DependantDetailViewModel>(),
                    _ => GoTo<NewBornDetailViewModel>(),
                };
            });
            DeleteCommand = new MvxAsyncCommand<AddMembershipPeoplePerson>(person =>
            {
                Request.People.Remove(person);
                return Task.CompletedTask;
            });
            AddPeopleCommand = new MvxAsyncCommand(() => GoTo<RelationshipQuestionViewModel>());
            NextCommand = new MvxAsyncCommand(() =>
            {
                // With nobody in the list, for example after every person was deleted, the error
                // is shown and the page stays.
                ErrorText = ListOfPerson.Count == 0 ? Resources.AddPeopleNobodyAdded : null;
                return ErrorText == null ? GoTo<AddPeopleReviewViewModel>() : Task.CompletedTask;
            });
        }

        public List<AddMembershipPeoplePerson> ListOfPerson => Request.People;

        public IMvxAsyncCommand<AddMembershipPeoplePerson> EditCommand { get; }

        public IMvxAsyncCommand<AddMembershipPeoplePerson> DeleteCommand { get; }

        public IMvxAsyncCommand AddPeopleCommand { get; }

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(AddMembershipPeopleRequest parameter)
        {
            base.Prepare(parameter);
            // A person coming back through EditCommand is the same object already in the list, so
            // this check keeps them from being listed twice.
            if (!parameter.People.Contains(parameter.NewPerson))
            {
                parameter.People.Add(parameter.NewPerson);
            }
        }
    }
}
