/*
 * Runs the hospital page of the cover flow. Products are grouped, and one card stands for one
 * group. ShowOffer lists the offered groups and keeps the chosen hospital code only while
 * SelectedHospitalGroup still finds a group for it. Next needs a hospital code and then goes on to
 * the extras page for a combined change, or straight to the start date page.
 * ShouldShowHospitalWarning flags leaving a current hospital product that is no longer active.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>Choosing a hospital cover and its excess from those offered.</summary>
    public class ChooseHospitalCoverViewModel : BaseCoverCardViewModel
    {
        private List<HospitalProductGroup> _hospitalGroups = new List<HospitalProductGroup>();

        public ChooseHospitalCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.ChooseHospitalCoverSubtitle;
        }

        public List<HospitalProductGroup> HospitalGroups { get => _hospitalGroups; set => SetProperty(ref _hospitalGroups, value); }

        public TextContent HospitalCoverHelpContent { get; } = new TextContent { Text = Resources.HospitalCoverHelpText };

        /// <summary>Heights the page measures so the cards' category lists line up.</summary>
        public string HospitalCoverIncludeCategoriesDivHeight { get; set; }

        public string HospitalCoverRestrictedCategoriesDivHeight { get; set; }

        public string HospitalCoverExcludeCategoriesDivHeight { get; set; }

        public string CurrentHospitalName => ChangeCoverRequestHelper.CurrentHospitalCoverName;

        /// <summary>Leaving a hospital product the fund no longer offers needs the member's say-so.</summary>
        public bool ShouldShowHospitalWarning(string hospitalCode) =>
            ChangeCoverRequestHelper.CurrentlyHasHospital && !ChangeCoverRequestHelper.IsCurrentHospitalProductActive
            && hospitalCode != ChangeCoverRequestHelper.CurrentHospitalCode;

        protected override void ShowOffer()
        {
            HospitalGroups = ChangeCoverRequestHelper.Offer.HospitalGroups;
            var selected = ChangeCoverRequestHelper.SelectedHospitalGroup;
            // Unlike the extras page, the code itself is kept rather than taken from the group,
            // since a group can hold more than one product. It is cleared only when no group is
            // found.
            ChangeCoverRequestHelper.SelectedHospitalCode = selected == null ? null : ChangeCoverRequestHelper.SelectedHospitalCode;
            // Hospital cards are marked by group id, not by product code.
            SelectedCoverId = selected?.GroupId;
        }

        protected override Task Next()
        {
            if (ChangeCoverRequestHelper.SelectedHospitalCode == null)
            {
                ErrorText = Resources.PleaseChooseAHospitalCover;
                return Task.CompletedTask;
            }
            ErrorText = null;
            // A combined change goes through the extras page before the start date page. A
            // hospital-only change skips it.
            return ChangeCoverRequestHelper.IncludesExtras ? GoTo<ChooseExtrasCoverViewModel>() : GoTo<EnterStartDateViewModel>();
        }
    }
}
