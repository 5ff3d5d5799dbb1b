/*
 * Loads the membership and exposes its people as a list to show. It also records whether the
 * membership is suspended. Two commands lead away from the list: one starts the flow for adding
 * people, and the other opens a chosen person's dependant cover.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The people the membership covers, the way to manage a dependant's cover and to add people.</summary>
    public class MembersViewModel : BaseViewModel
    {
        private List<Person> _members;

        public MembersViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuPeopleCovered;
            Subtitle = Resources.Members;
            // Adding people begins with the relationship question page, without a parameter.
            AddPeopleCommand = new MvxAsyncCommand(() => NavigationService.Navigate<RelationshipQuestionViewModel>());
            // The tapped person is handed to the dependant coverage page as its navigation
            // parameter.
            ViewDependantCoverageCommand = new MvxAsyncCommand<Person>(person => NavigationService.Navigate<DependantCoverageViewModel, Person>(person));
        }

        public List<Person> Members { get => _members; set => SetProperty(ref _members, value); }

        /// <summary>The add people button's text.</summary>
        public string AddPeope => Resources.AddAnotherPerson;

        public IMvxAsyncCommand AddPeopleCommand { get; }

        public IMvxAsyncCommand<Person> ViewDependantCoverageCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var membership = await DataService.GetMembership(default);
                IsMembershipSuspended = membership.IsSuspended;
                // The list is replaced as a whole from the membership's People each time the page
                // initialises.
                Members = membership.People;
            });
        }
    }
}
