/*
 * Shows the communication preferences of one person of the membership and opens update pages for
 * three kinds of message. Initialize reads the membership and picks the signed-in person, or the
 * policy holder when that person is not among those covered. LoadPrefs then reads that person's
 * contact details, noting whether they have an email, a mobile and an address, and then their
 * preferences. The three update commands can run only once those contact flags are loaded. Each
 * one hands its page the flags together with a copy of the preferences.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>
    /// How a person of the membership likes to hear from the fund, chosen in the page's header, and
    /// the ways to change each kind of message.
    /// </summary>
    public class CommsPrefsViewModel : BaseViewModel
    {
        private Models.Membership _membership;
        private Person _selectedPerson;
        private CommsPrefs _commsPrefs = new CommsPrefs();
        private UpdateCommsPrefsParameter _contactMethods;

        public CommsPrefsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuCommunicationPreferences;
            Subtitle = Resources.CommsPrefsFor;
            UpdateServiceCoverCommand = new MvxAsyncCommand(() => NavigationService.Navigate<UpdateServiceCoverCommsPrefs, UpdateCommsPrefsParameter>(Parameter()), IsLoaded);
            UpdatePromosOffersCommand = new MvxAsyncCommand(() => NavigationService.Navigate<UpdatePromosOffersCommsPrefs, UpdateCommsPrefsParameter>(Parameter()), IsLoaded);
            UpdateResearchSurveyCommand = new MvxAsyncCommand(() => NavigationService.Navigate<UpdateResearchSurveyCommsPrefs, UpdateCommsPrefsParameter>(Parameter()), IsLoaded);
            UpdateMemberOnWebCommand = new MvxAsyncCommand<int>(UpdateMember);
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        /// <summary>The person whose preferences are shown.</summary>
        public Person SelectedPerson { get => _selectedPerson; set => SetProperty(ref _selectedPerson, value); }

        public CommsPrefs CommsPrefs { get => _commsPrefs; set => SetProperty(ref _commsPrefs, value); }

        public IMvxAsyncCommand UpdateServiceCoverCommand { get; }
        public IMvxAsyncCommand UpdatePromosOffersCommand { get; }
        public IMvxAsyncCommand UpdateResearchSurveyCommand { get; }

        /// <summary>Shows the preferences of the person of this id.</summary>
        public IMvxAsyncCommand<int> UpdateMemberOnWebCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                IsMembershipSuspended = Membership.IsSuspended;
                var personId = await UserSettings.GetPersonId();
                // The match is sought among covered people only; when none is found, the policy
                // holder is shown.
                SelectedPerson = Membership.CoveredPeople.FirstOrDefault(p => p.PersonId == personId) ?? Membership.PolicyHolder;
                await LoadPrefs();
            });
        }

        /// <summary>Back from an update page: reads the preferences again, so the change shows.</summary>
        protected override void OnReappearing()
        {
            if (SelectedPerson != null)
            {
                // LoadPrefs reads SelectedPerson's id, so nothing is reloaded while no person is
                // selected.
                _ = RunBusy(LoadPrefs);
            }
        }

        /// <summary>The selected person's preferences, and which ways of sending they have details for.</summary>
        private async Task LoadPrefs()
        {
            var details = await DataService.GetMemberContactDetails(SelectedPerson.PersonId, default);
            // An email counts only if it is active and not blank, and a phone only if it is a
            // mobile with a number; either address is enough for post.
            _contactMethods = new UpdateCommsPrefsParameter(SelectedPerson.PersonId, null,
                details.EmailAddresses.Any(email => email.IsActive && !string.IsNullOrWhiteSpace(email.Email)),
                details.PhoneNumbers.Any(phone => phone.IsMobile && !string.IsNullOrWhiteSpace(phone.Number)),
                details.HomeAddress != null || details.PostalAddress != null);
            CommsPrefs = await DataService.GetCommsPrefs(SelectedPerson.PersonId, default);
        }

        private bool IsLoaded() => _contactMethods != null;

        /// <summary>
        /// The with-copy gives the update page its own CommsPrefs.Copy() instead of this page's
        /// object, and leaves _contactMethods itself unchanged.
        /// </summary>
        private UpdateCommsPrefsParameter Parameter() => _contactMethods with { CommsPrefs = CommsPrefs.Copy() };

        private async Task UpdateMember(int personId)
        {
            // The id is sought among all of the membership's people; an unknown id, or no
            // membership loaded yet, changes nothing.
            var person = Membership?.People.FirstOrDefault(p => p.PersonId == personId);
            if (person != null)
            {
                SelectedPerson = person;
                await RunBusy(LoadPrefs);
            }
        }
    }
}
