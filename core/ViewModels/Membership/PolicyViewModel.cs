using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>
    /// The membership's policy: who holds it, its product, premium and payments. A link may ask for
    /// the product description to open (a bool); the update cover flow hands back the new plan.
    /// </summary>
    public class PolicyViewModel : BaseViewModel<bool>, IMvxViewModel<Plan>
    {
        private readonly IBrowser _browser;
        private Models.Membership _membership;
        private Plan _plan;
        private CurrentCover _cover;
        private Person _person;
        private bool _showSuccessChangeCover;
        private bool _openProductDescription;

        public PolicyViewModel(IBvmConstructor bvmConstructor, IBrowser browser) : base(bvmConstructor)
        {
            _browser = browser;
            Title = Resources.MenuPolicyDetails;
            Subtitle = Resources.YourPolicy;
            // Busy from the start: the page reads the plan, so it shows its details only once loaded.
            IsBusy = true;
            RetryFunction = Load;
            EditFrequencyCommand = new MvxAsyncCommand(() => NavigationService.Navigate<UpdateContributionFrequencyViewModel>());
            ChangeCoverCommand = new MvxAsyncCommand(() => NavigationService.Navigate<CoverSelectionViewModel>());
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        public Plan Plan { get => _plan; set => SetProperty(ref _plan, value); }

        public CurrentCover Cover { get => _cover; set => SetProperty(ref _cover, value); }

        /// <summary>The member has just changed their cover.</summary>
        public bool ShowSuccessChangeCover { get => _showSuccessChangeCover; set => SetProperty(ref _showSuccessChangeCover, value); }

        public bool ShowMembershipJoined => Plan?.DateJoined != null;

        /// <summary>Only the policy holder manages the premium and the cover.</summary>
        public bool ShowEditFrequency => _person?.IsPolicyHolder ?? false;

        public bool ShowChangeCover => ShowEditFrequency && !IsMembershipSuspended;

        public string ProductDescriptionUri => Plan?.ProductDescriptionUri;

        /// <summary>The extras product's own description, where it is not the one above.</summary>
        public string AncilleryProductDescriptionUri => Cover?.Extras?.Webpage is string webpage && webpage != ProductDescriptionUri ? webpage : null;

        public IMvxAsyncCommand EditFrequencyCommand { get; }

        public IMvxAsyncCommand ChangeCoverCommand { get; }

        public override void Prepare(bool openProductDescription)
        {
            _openProductDescription = openProductDescription;
        }

        public void Prepare(Plan updatedPlan)
        {
            Plan = updatedPlan;
            ShowSuccessChangeCover = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await Load();
        }

        /// <summary>Back from the update frequency page, the page shows the new premium.</summary>
        protected override void OnReappearing()
        {
            _ = Load();
        }

        private async Task Load()
        {
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                _person = Membership.ChosenPerson(personId);
                IsMembershipSuspended = Membership.IsSuspended;
                Plan = await DataService.GetPlan(default);
                Cover = await DataService.GetCover(default);
                if (_openProductDescription && !string.IsNullOrWhiteSpace(ProductDescriptionUri))
                {
                    _openProductDescription = false;
                    await _browser.OpenAsync(ProductDescriptionUri, BrowserLaunchMode.SystemPreferred);
                }
            }, asAlert: true);
        }
    }
}
