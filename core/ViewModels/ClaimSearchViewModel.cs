using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>The claims history's search: person, claim type and date range.</summary>
    public class ClaimSearchViewModel : BaseViewModel
    {
        private Models.Membership _membership;
        private List<ClaimType> _claimTypes = new List<ClaimType>();
        private Person _selectedPerson;
        private ClaimType _selectedType;
        private DateSearchType _claimDateSearchType;
        private DateTime? _customServiceFromDate;
        private DateTime? _customServiceToDate;

        public ClaimSearchViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SearchClaims;
            Subtitle = Resources.MenuClaimsHistory;
            ViewClaimCommand = new MvxAsyncCommand<Claim>(claim => NavigationService.Navigate<ClaimViewModel, Claim>(claim));
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }
        public List<ClaimType> ClaimTypes { get => _claimTypes; set => SetProperty(ref _claimTypes, value); }
        public Person SelectedPerson { get => _selectedPerson; set => SetProperty(ref _selectedPerson, value); }
        public ClaimType SelectedType { get => _selectedType; set => SetProperty(ref _selectedType, value); }
        public string SelectedPersonName { get => SelectedPerson?.Name; set { } }
        public string SelectedClaimType { get => SelectedType?.Name; set { } }
        public DateSearchType ClaimDateSearchType { get => _claimDateSearchType; set => SetProperty(ref _claimDateSearchType, value); }
        public DateTime? CustomServiceFromDate { get => _customServiceFromDate; set => SetProperty(ref _customServiceFromDate, value); }
        public DateTime? CustomServiceToDate { get => _customServiceToDate; set => SetProperty(ref _customServiceToDate, value); }

        /// <summary>The fund has a page on how to claim, offered to a member with no claims yet.</summary>
        public bool HelpVisible => true;

        public IMvxAsyncCommand<Claim> ViewClaimCommand { get; }

        /// <summary>
        /// Loads the people and claim types to search by. The search starts on the person signed in
        /// and every claim type, and keeps what the member has picked when it loads again.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                SelectedPerson ??= Membership.ChosenPerson(personId)
                    ?? Membership.People.FirstOrDefault();
                var claimTypes = await DataService.GetClaimTypes(default);
                ClaimTypes = claimTypes.Prepend(new ClaimType { Name = Resources.AllClaimTypes }).ToList();
                SelectedType ??= ClaimTypes.First();
            });
        }
    }
}
