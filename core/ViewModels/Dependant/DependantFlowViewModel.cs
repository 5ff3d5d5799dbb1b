using System.Net;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// A page of the dependant cover flow, handed the dependant and what has been asked for them.
    /// Opened without them, it takes the membership's first dependant at or past the review age.
    /// </summary>
    public abstract class DependantFlowViewModel : BaseViewModel<FamilyCoverDetails>
    {
        private FamilyCoverDetails _details = new FamilyCoverDetails();

        protected DependantFlowViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public FamilyCoverDetails Details { get => _details; set => SetProperty(ref _details, value); }

        public Person Person => Details.Person;

        /// <summary>The dependant's first name, safe to put in the pages' markdown.</summary>
        protected string GivenName => WebUtility.HtmlEncode(Person?.GivenName);

        public override void Prepare(FamilyCoverDetails parameter) => Details = parameter;

        public override async Task Initialize()
        {
            await base.Initialize();
            if (Person == null)
            {
                await RunBusy(async () => Details = await FindDependantToReview(DataService));
            }
        }

        protected Task GoTo<TViewModel>() where TViewModel : IMvxViewModel<FamilyCoverDetails> =>
            NavigationService.Navigate<TViewModel, FamilyCoverDetails>(Details);

        /// <summary>The membership's first dependant at or past the review age, as the dashboard's alert finds them, and the fund's rules.</summary>
        public static async Task<FamilyCoverDetails> FindDependantToReview(IDataService dataService)
        {
            var membership = await dataService.GetMembership(default);
            return new FamilyCoverDetails
            {
                Person = membership.People.FirstOrDefault(person => person.IsDependant && DashboardViewModel.AgeOn(person.BirthDate, DateTime.Today) >= DashboardViewModel.DependantReviewAge),
                Rules = await dataService.GetAddPeopleRules(default),
            };
        }
    }
}
