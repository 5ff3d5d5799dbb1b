/*
 * Runs the first page of the update cover flow. Initialize reads the plan and current cover,
 * builds a fresh ChangeCoverRequestHelper describing what the membership holds, and preselects the
 * kind of cover held now. Next records the chosen kind and carries over the current product codes
 * only for the kinds kept, then passes the helper to the about you page. From there each page of
 * the flow shares and adds to the same helper object.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>
    /// The update cover flow's first page: hospital only, extras only or both, starting from the
    /// kind the membership holds now. Dropping hospital cover warns of the Lifetime Health Cover loading.
    /// </summary>
    public class CoverSelectionViewModel : BaseViewModel
    {
        private string _memberShipClassDescription;
        private ChangeCoverType _selectedCover;

        public CoverSelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.UpdateCover;
            Subtitle = Resources.ChangeCoverSubtitle;
            NextCommand = new MvxAsyncCommand(Next);
        }

        /// <summary>
        /// The empty helper keeps bindings from reading null before Initialize replaces it.
        /// </summary>
        public ChangeCoverRequestHelper ChangeCoverRequestHelper { get; private set; } = new ChangeCoverRequestHelper();

        public TextContent ChangeCoverHelpContent { get; } = new TextContent { Text = Resources.ChangeCoverHelpText };

        public string MemberShipClassDescription { get => _memberShipClassDescription; set => SetProperty(ref _memberShipClassDescription, value); }

        public IEnumerable<ChangeCoverType> Covers { get; } = new[] { ChangeCoverType.Hospital, ChangeCoverType.Extras, ChangeCoverType.Combined };

        public ChangeCoverType SelectedCover
        {
            get => _selectedCover;
            set
            {
                if (SetProperty(ref _selectedCover, value))
                {
                    // The warning label is derived from SelectedCover, so it is raised only when
                    // the selection actually changes.
                    RaisePropertyChanged(nameof(ShowHospitalWaringLabel));
                }
            }
        }

        /// <summary>
        /// The warning shows only when a member who holds hospital cover picks extras only.
        /// </summary>
        public bool ShowHospitalWaringLabel => CurrentlyHasHospital && SelectedCover == ChangeCoverType.Extras;

        public bool CurrentlyHasHospital => ChangeCoverRequestHelper.CurrentlyHasHospital;

        public bool IsCurrentHospitalProductActive => ChangeCoverRequestHelper.IsCurrentHospitalProductActive;

        public string CurrentHospitalCoverName => ChangeCoverRequestHelper.CurrentHospitalCoverName;

        public bool CurrentlyHasExtras => ChangeCoverRequestHelper.CurrentlyHasExtras;

        public bool IsCurrentExtrasProductActive => ChangeCoverRequestHelper.IsCurrentExtrasProductActive;

        public string CurrentExtrasCoverName => ChangeCoverRequestHelper.CurrentExtrasCoverName;

        public IMvxAsyncCommand NextCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var plan = await DataService.GetPlan(default);
                var cover = await DataService.GetCover(default);
                MemberShipClassDescription = plan.ProductRate?.MembershipClass?.Description;
                ChangeCoverRequestHelper = new ChangeCoverRequestHelper
                {
                    CurrentHospitalCode = cover.HospitalProduct?.HospitalCode,
                    CurrentHospitalCoverName = cover.Hospital?.GroupName,
                    IsCurrentHospitalProductActive = cover.HospitalProduct?.IsActive ?? false,
                    CurrentExtrasCode = cover.Extras?.ExtrasCode,
                    CurrentExtrasCoverName = cover.Extras?.Name,
                    IsCurrentExtrasProductActive = cover.Extras?.IsActive ?? false,
                    CurrentPremiumText = plan.ContributionText,
                };
                // With no hospital this picks Extras, with hospital but no extras Hospital, and
                // with both Combined. A membership with neither also lands on Extras.
                SelectedCover = cover.Hospital == null ? ChangeCoverType.Extras : cover.Extras == null ? ChangeCoverType.Hospital : ChangeCoverType.Combined;
                // The label is raised again because CurrentlyHasHospital changed with the new
                // helper without any notice. If SelectedCover kept its value, the setter raised
                // nothing.
                RaisePropertyChanged(nameof(ShowHospitalWaringLabel));
            });
        }

        private Task Next()
        {
            var helper = ChangeCoverRequestHelper;
            helper.SelectedCover = SelectedCover;
            // The current codes are carried over for the kinds kept, and the codes for dropped
            // kinds are cleared. For example, a combined member who picks Hospital keeps the
            // hospital code and gets a null extras code.
            helper.SelectedHospitalCode = helper.IncludesHospital ? helper.CurrentHospitalCode : null;
            helper.SelectedExtrasCode = helper.IncludesExtras ? helper.CurrentExtrasCode : null;
            // This page does not derive from BaseChangeCoverViewModel, so it navigates with the
            // helper directly instead of calling GoTo.
            return NavigationService.Navigate<AboutYouViewModel, ChangeCoverRequestHelper>(helper);
        }
    }
}
