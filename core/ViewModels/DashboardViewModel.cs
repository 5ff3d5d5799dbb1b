/*
 * Drives the home page. Initialize loads the membership, marks suspension, picks the stored person
 * or else the first one, and fetches the current alert, then raises change notices for the
 * computed flags. The web person picker stores a new person id. Dismissing the alert clears it
 * here before the member API is told, and the dependant alert stays dismissed only while this view
 * model lives. AgeOn is shared with the dependant pages to decide who is due for review.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The home page: who the member is looking at, the fund's notice for them, and the way to the
    /// pages behind the widgets.
    /// </summary>
    public class DashboardViewModel : BaseViewModel
    {
        /// <summary>A dependant this old or older is near the end of cover on the membership.</summary>
        public const int DependantReviewAge = 21;

        private Models.Membership _membership;
        private Person _selectedPerson;
        private Alert _alert;
        /// <summary>
        /// Held only in memory, so a newly created dashboard shows the dependant alert again.
        /// </summary>
        private bool _dependantAlertDismissed;

        public DashboardViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateMemberOnWebCommand = new MvxAsyncCommand<int>(UpdateMember);
            DismissAlertCommand = new MvxAsyncCommand(DismissAlert);
            DismissDependantManagementAlertCommand = new MvxCommand(() =>
            {
                _dependantAlertDismissed = true;
                RaisePropertyChanged(nameof(ShowDependantManagementAlert));
            });
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        public Person SelectedPerson { get => _selectedPerson; set => SetProperty(ref _selectedPerson, value); }

        public Alert Alert { get => _alert; set => SetProperty(ref _alert, value); }

        public bool ShowAlert => Alert != null;

        /// <summary>The membership's dependants at or past the review age.</summary>
        public List<Person> DependantsToReview =>
            Membership?.People.Where(person => person.IsDependant && AgeOn(person.BirthDate, DateTime.Today) >= DependantReviewAge).ToList() ?? new List<Person>();

        /// <summary>
        /// Recomputed on each read from Membership and today's date; being derived, it needs its
        /// change notice raised by hand after loading or dismissing.
        /// </summary>
        public bool ShowDependantManagementAlert => !_dependantAlertDismissed && DependantsToReview.Count > 0;

        public string DependantManagementAlertTitle => Resources.DependantReachingAgeLimitTitle;

        /// <summary>
        /// The given names are joined with commas into the first placeholder, so two dependants
        /// give "A, B".
        /// </summary>
        public string DependantManagementAlertMessage =>
            string.Format(Resources.DependantReachingAgeLimitMessage, string.Join(", ", DependantsToReview.Select(person => person.GivenName)));

        /// <summary>The fund's app store pages; none are set for this fund, so their banner is hidden.</summary>
        public string AppleAppStoreUrl => null;

        public string GooglePlayStoreUrl => null;

        public IMvxAsyncCommand BenefitsCommand => new MvxAsyncCommand(() => NavigationService.Navigate<BenefitsViewModel>());

        public IMvxAsyncCommand InboxCommand => new MvxAsyncCommand(() => NavigationService.Navigate<InboxViewModel>());

        /// <summary>Makes the person of this id the one the dashboard shows.</summary>
        public IMvxAsyncCommand<int> UpdateMemberOnWebCommand { get; }

        public IMvxAsyncCommand DismissAlertCommand { get; }

        public IMvxCommand DismissDependantManagementAlertCommand { get; }

        public IMvxAsyncCommand ViewDependantManagementAlertCommand => new MvxAsyncCommand(() => NavigationService.Navigate<DependantCoverageViewModel>());

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                IsMembershipSuspended = Membership.IsSuspended;
                var personId = await UserSettings.GetPersonId();
                // A stored id with no match falls back to the first person, and a membership with
                // no people leaves SelectedPerson null.
                SelectedPerson = Membership.ChosenPerson(personId)
                    ?? Membership.People.FirstOrDefault();
                Alert = await DataService.GetCurrentAlert(default);
                // ShowAlert and ShowDependantManagementAlert are computed, so SetProperty on Alert
                // and Membership does not notify them.
                RaisePropertyChanged(nameof(ShowAlert));
                RaisePropertyChanged(nameof(ShowDependantManagementAlert));
            });
        }

        private async Task UpdateMember(int personId)
        {
            // An unknown id, or a call before the membership has loaded, changes nothing and
            // stores nothing.
            var person = Membership?.People.FirstOrDefault(p => p.PersonId == personId);
            if (person != null)
            {
                // The id is stored before the switch, so the choice persists for pages that read
                // GetPersonId.
                await UserSettings.SetPersonId(personId);
                SelectedPerson = person;
            }
        }

        private async Task DismissAlert()
        {
            // The alert is copied and cleared first, so the banner hides at once. The API call
            // uses the copied id, and a second tap finds Alert null and sends nothing.
            var alert = Alert;
            Alert = null;
            RaisePropertyChanged(nameof(ShowAlert));
            if (alert != null)
            {
                await RunBusy(() => DataService.DismissAlert(alert.AlertId, default));
            }
        }

        /// <summary>Age in whole years on the given day.</summary>
        public static int AgeOn(DateTime birthDate, DateTime day)
        {
            // For someone turning 21 tomorrow, the year difference is 21, but day moved back 21
            // years lands the day before the birth date, so 20 is returned; on the birthday itself
            // 21 is returned. A 29 February birthday counts from 1 March in non-leap years.
            var age = day.Year - birthDate.Year;
            return birthDate.Date > day.AddYears(-age) ? age - 1 : age;
        }
    }
}
