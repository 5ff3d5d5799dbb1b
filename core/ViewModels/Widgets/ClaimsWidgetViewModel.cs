/*
 * Shows the chosen person's recent claims on a widget and opens the claim, the claims list, the
 * add-claim start page and the help page. Load fills Claims from the data service, or with an
 * empty list when no person is chosen or the person is private. It then raises IsEmpty, which is
 * computed from Claims and has no change notice of its own.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    /// <summary>The chosen person's latest claims.</summary>
    public class ClaimsWidgetViewModel : BaseWidgetViewModel
    {
        private List<Claim> _claims = new List<Claim>();

        public ClaimsWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.RecentClaims;
            // Each tap navigates to ClaimViewModel and passes the tapped claim as the navigation
            // parameter.
            ViewClaimCommand = new MvxAsyncCommand<Claim>(claim => NavigationService.Navigate<ClaimViewModel, Claim>(claim));
        }

        /// <summary>Newest first.</summary>
        public List<Claim> Claims { get => _claims; set => SetProperty(ref _claims, value); }

        public bool IsEmpty => Claims.Count == 0;

        /// <summary>The fund has a page on how to claim, offered to a member with no claims yet.</summary>
        public bool HelpVisible => true;

        public IMvxAsyncCommand<Claim> ViewClaimCommand { get; }

        /// <summary>
        /// These three commands are built anew on every get, and each only navigates without a
        /// parameter.
        /// </summary>
        public IMvxAsyncCommand OpenClaimsCommand => new MvxAsyncCommand(() => NavigationService.Navigate<ClaimsViewModel>());

        public IMvxAsyncCommand OpenAddClaimCommand => new MvxAsyncCommand(() => NavigationService.Navigate<IntroViewModel>());

        public IMvxAsyncCommand OpenClaimsHelpCommand => new MvxAsyncCommand(() => NavigationService.Navigate<HelpViewModel>());

        protected override async Task Load()
        {
            // A missing or private person never reaches the data service, so the widget shows its
            // empty state.
            Claims = SelectedPerson == null || SelectedPerson.IsPrivate
                ? new List<Claim>()
                : await DataService.GetClaims(SelectedPerson.PersonId, null, null, null, default);
            // IsEmpty is derived, so the view hears of its new value only through this notice
            // after Claims is set.
            RaisePropertyChanged(nameof(IsEmpty));
        }
    }
}
