using System.Net;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// A person's cover on the membership and what can be done about it. A dependant from the
    /// review age (when the dashboard alerts) up to the dependant age limit may review their cover:
    /// still studying, or family cover. One at or past the limit may transfer to a policy of
    /// their own, or let their cover expire. Others have no options.
    /// </summary>
    public class DependantCoverageViewModel : BaseViewModel<Person>
    {
        private FamilyCoverDetails _details = new FamilyCoverDetails();

        public DependantCoverageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.DependantCoverageTitle;
            ReviewCoverCommand = new MvxAsyncCommand(() => NavigationService.Navigate<StudentStatusViewModel, FamilyCoverDetails>(Details));
            TransferCoverCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverInfoViewModel, TransferCoverDetails>(new TransferCoverDetails { Person = Person }));
            EndCoverCommand = new MvxAsyncCommand(() =>
            {
                Details.DirectFromCoveragePage = true;
                return NavigationService.Navigate<DependantEndCoverViewModel, FamilyCoverDetails>(Details);
            });
        }

        public FamilyCoverDetails Details { get => _details; set => SetProperty(ref _details, value); }

        public Person Person => Details.Person;

        private int Age => DashboardViewModel.AgeOn(Person.BirthDate, DateTime.Today);

        public bool ShowReview => Person?.IsDependant == true && Age >= DashboardViewModel.DependantReviewAge && Age < Details.Rules.MaxDependentAge;

        public bool ShowTransfer => Person?.IsDependant == true && Age >= Details.Rules.MaxDependentAge;

        public bool ShowCallbackMessage => Person != null && !ShowReview && !ShowTransfer;

        public string Heading => Person == null ? null : string.Format(Resources.DependantCoverageHeading, WebUtility.HtmlEncode(Person.FullName));

        public string Description => Person == null ? null : string.Format(
            ShowTransfer ? Resources.DependantCoverageTransferDescription
            : ShowReview ? (Person.IsStudent ? Resources.DependantCoverageStudentDescription : Resources.DependantCoverageReviewDescription)
            : Person.IsDependant ? Resources.DependantCoverageDependantDescription
            : Resources.DependantCoverageCoveredDescription,
            WebUtility.HtmlEncode(Person.GivenName), Details.Rules.MaxDependentAge, DashboardViewModel.DependantReviewAge);

        public string CallbackMessage => Resources.DependantCoverageCallbackMessage;

        /// <summary>Asks whether they are still studying, then about family cover.</summary>
        public IMvxAsyncCommand ReviewCoverCommand { get; }

        public IMvxAsyncCommand TransferCoverCommand { get; }

        public IMvxAsyncCommand EndCoverCommand { get; }

        public override void Prepare(Person parameter) => Details = new FamilyCoverDetails { Person = parameter };

        /// <summary>Loads the fund's rules; opened from the dashboard's alert, finds the dependant it tells of.</summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var person = Person;
                Details = await DependantFlowViewModel.FindDependantToReview(DataService);
                Details.Person = person ?? Details.Person;
            });
            ErrorText ??= Person == null ? Resources.DependantCoverageNoDependant : null;
        }
    }
}
