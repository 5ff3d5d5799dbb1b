/*
 * Runs the extras page of the cover flow. After the base Initialize loads the offer, ShowOffer
 * lists the offered extras products. It keeps the member's earlier choice only when
 * SelectedExtrasProduct still resolves it. Next needs a chosen code before going on to the start
 * date page. UpdatingFromClosedExtrasProduct is true when the member holds an extras product that
 * is no longer active and picks a different one.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>Choosing an extras cover from those offered.</summary>
    public class ChooseExtrasCoverViewModel : BaseCoverCardViewModel
    {
        private List<ExtrasProduct> _extrasProducts = new List<ExtrasProduct>();

        public ChooseExtrasCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.ChooseExtrasCoverSubtitle;
        }

        public List<ExtrasProduct> ExtrasProducts { get => _extrasProducts; set => SetProperty(ref _extrasProducts, value); }

        public TextContent ExtraCoverHelpContent { get; } = new TextContent { Text = Resources.ExtrasCoverHelpText };

        /// <summary>The height the page measures so the cards' lists line up.</summary>
        public string IncludedExtrasOptionsHeight { get; set; }

        public string CurrentExtrasProductName => ChangeCoverRequestHelper.CurrentExtrasCoverName;

        /// <summary>Leaving an extras product the fund no longer offers needs the member's say-so.</summary>
        public bool UpdatingFromClosedExtrasProduct(string extrasCode) =>
            ChangeCoverRequestHelper.CurrentlyHasExtras && !ChangeCoverRequestHelper.IsCurrentExtrasProductActive
            && extrasCode != ChangeCoverRequestHelper.CurrentExtrasCode;

        protected override void ShowOffer()
        {
            ExtrasProducts = ChangeCoverRequestHelper.Offer.ExtrasProducts;
            // The chosen code is reset to that of SelectedExtrasProduct, so a code it no longer
            // resolves becomes null and Next asks the member to choose again.
            ChangeCoverRequestHelper.SelectedExtrasCode = ChangeCoverRequestHelper.SelectedExtrasProduct?.ExtrasCode;
            // The card is marked using the product's extras code, which is the same value as the
            // change's code.
            SelectedCoverId = ChangeCoverRequestHelper.SelectedExtrasCode;
        }

        protected override Task Next()
        {
            if (ChangeCoverRequestHelper.SelectedExtrasCode == null)
            {
                ErrorText = Resources.PleaseChooseAnExtrasCover;
                return Task.CompletedTask;
            }
            // Any earlier "please choose" error is cleared before moving on.
            ErrorText = null;
            return GoTo<EnterStartDateViewModel>();
        }
    }
}
