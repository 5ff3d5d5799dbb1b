using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>
    /// A change of cover as the member builds it up, handed from page to page of the update cover
    /// flow: the cover held now, the answers about them, the products chosen and the start date.
    /// </summary>
    public class ChangeCoverRequestHelper
    {
        public ChangeCoverType SelectedCover { get; set; }

        public string CurrentHospitalCode { get; set; }

        public string CurrentHospitalCoverName { get; set; }

        public bool IsCurrentHospitalProductActive { get; set; }

        public string CurrentExtrasCode { get; set; }

        public string CurrentExtrasCoverName { get; set; }

        public bool IsCurrentExtrasProductActive { get; set; }

        /// <summary>The premium now, e.g. "$182.35 per fortnight".</summary>
        public string CurrentPremiumText { get; set; }

        public bool CurrentlyHasHospital => CurrentHospitalCode != null;

        public bool CurrentlyHasExtras => CurrentExtrasCode != null;

        /// <summary>Held hospital cover since 1 July following their 31st birthday.</summary>
        public bool HasHadHospitalCoverSince { get; set; }

        /// <summary>The income tier for the government rebate, 0 to 3; null claims no rebate.</summary>
        public int? IncomeTier { get; set; }

        /// <summary>The products offered for those answers.</summary>
        public CoverOffer Offer { get; set; }

        public string SelectedHospitalCode { get; set; }

        public string SelectedExtrasCode { get; set; }

        /// <summary>The member confirmed leaving a hospital or extras product the fund no longer offers.</summary>
        public bool UpdatingFromClosedHospitalProduct { get; set; }

        public bool UpdatingFromClosedExtrasProduct { get; set; }

        public DateTime? EffectiveDate { get; set; }

        public bool IncludesHospital => SelectedCover is ChangeCoverType.Hospital or ChangeCoverType.Combined;

        public bool IncludesExtras => SelectedCover is ChangeCoverType.Extras or ChangeCoverType.Combined;

        /// <summary>Dropping hospital cover may bring a Lifetime Health Cover loading later.</summary>
        public bool ShowOptingOutHospitalCoverWarning => CurrentlyHasHospital && !IncludesHospital;

        public bool ShowLegacyHospitalCoverWarning => UpdatingFromClosedHospitalProduct;

        public HospitalProductGroup SelectedHospitalGroup => Offer?.HospitalGroups.FirstOrDefault(group => group.HasSelectedHospitalCover(SelectedHospitalCode));

        public HospitalProduct SelectedHospitalProduct => SelectedHospitalGroup?.Products.First(product => product.HospitalCode == SelectedHospitalCode);

        public ExtrasProduct SelectedExtrasProduct => Offer?.ExtrasProducts.FirstOrDefault(product => product.ExtrasCode == SelectedExtrasCode);
    }
}
