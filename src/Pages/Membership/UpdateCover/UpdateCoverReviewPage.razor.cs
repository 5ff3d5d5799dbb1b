/*
 * Builds, by hand in a render tree, the review and confirmation screens of a cover-update flow,
 * reading all data from UpdateCoverReviewViewModel. Until the view model reports SuccessUpdated,
 * the page wraps the review rows in BaseFlowPage: its Next button runs the view model's
 * NextCommand, and its declaration checkbox writes HasAccepted back to the view model. Once
 * SuccessUpdated is true, a BaseDialog with the confirmed product, dates and any arrears alert
 * replaces the whole review. Both screens share RenderLabelAndValue and RenderProductInfoLink. The
 * page keeps no state of its own beyond its injected services.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;
using MobileHealthFund.Web.Shared;
using Alert = MobileHealthFund.Web.Shared.Alert;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    [Layout(typeof(MenuLayout))]
    [Route("/membership/updatecover/updatecoverreview")]
    public class UpdateCoverReviewPage : ViewModelComponent<UpdateCoverReviewViewModel>
    {
        /// <summary>
        /// Added as a valueless attribute to each HTML element this class opens, so the stylesheet
        /// rules that select on it reach those elements; child components do not receive it here.
        /// </summary>
        private const string ScopeAttribute = "b-2zxeg5vlpo";

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Expression-bodied, so GetSvgImg is called again each time the link is rendered rather
        /// than cached.
        /// </summary>
        private IImage IconDownload => AssetHelper.GetSvgImg("ui_link_arrow", null, null);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The two branches are exclusive: the success dialog replaces the flow page entirely,
            // so the checkbox and Next button disappear once the update has succeeded.
            if (ViewModel.SuccessUpdated)
            {
                builder.OpenComponent<BaseContentPage>(0);
                builder.AddAttribute(1, "ViewModel", ViewModel);
                builder.AddAttribute(2, "SubtitleDisabled", true);
                builder.AddAttribute(3, "ContentPaddingDisabled", true);
                builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderSuccessDialog);
                builder.CloseComponent();
                return;
            }

            // Sequence numbers continue from 5 so that each builder call in this method keeps a
            // distinct, fixed sequence, which Blazor's diff relies on to match frames between
            // renders.
            builder.OpenComponent<BaseFlowPage>(5);
            builder.AddAttribute(6, "ViewModel", ViewModel);
            builder.AddAttribute(7, "NextCommand", (Func<Task>)Next);
            builder.AddAttribute(8, "ShowSignInHelpMessage", false);
            builder.AddAttribute(9, "ForceShowBackButton", true);
            builder.AddAttribute(10, "DeclareText", Resources.DeclareTextCoverUpdates);
            // The callback is bound to this component, so after it runs the page re-renders and
            // the HasAccepted attribute below picks up the new value.
            builder.AddAttribute(11, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedChangedHandler));
            builder.AddAttribute(12, "HasAccepted", ViewModel.HasAccepted);
            builder.AddAttribute(13, "DisablePadding", true);
            builder.AddAttribute(14, "HiddenStepBar", true);
            builder.AddAttribute(15, "ChildContent", (RenderFragment)RenderReviewContent);
            builder.CloseComponent();
        }

        private void RenderSuccessDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseDialog>(0);
            builder.AddAttribute(1, "ReduceButtonTopPading", true);
            builder.AddAttribute(2, "PaddingForSubText", true);
            builder.AddAttribute(3, "MainText", ViewModel.SuccessTitle);
            builder.AddAttribute(4, "Subtext", ViewModel.SuccessSubTitle);
            builder.AddAttribute(5, "Buttontext", Resources.BackToPolicyDetails);
            builder.AddAttribute(6, "Command", ViewModel.BackToPolicyDetailCommand);
            builder.AddAttribute(7, "ArrowIconOnLeft", false);
            builder.AddAttribute(8, "ShowContent", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderSuccessContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Rows with an empty value are skipped by RenderLabelAndValue, so the dialog shows only
        /// the details the view model filled in.
        /// </summary>
        private void RenderSuccessContent(RenderTreeBuilder builder)
        {
            // With a delayed success nothing is emitted here, leaving the dialog with just its
            // title, subtext and button.
            if (ViewModel.SuccessAndDelayed)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content-container-success");
            builder.AddAttribute(2, ScopeAttribute);

            RenderLabelAndValue(builder, 3, "PRODUCT NAME", ViewModel.NewProductFullName, false, null);
            RenderLabelAndValue(builder, 4, "COVER STARTS", ViewModel.EffectiveDate, false, null);
            RenderLabelAndValue(builder, 5, "Premium", ViewModel.NewPremiumText, false, null);
            RenderLabelAndValue(builder, 6, "PAID TO", ViewModel.PaidToDate, false, null);
            RenderLabelAndValue(builder, 7, "NEXT DEBIT DATE", ViewModel.NextContribution, false, null);

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "final-price-declaration font-caption-1");
            builder.AddAttribute(10, ScopeAttribute);
            builder.AddContent(11, Resources.FinalPriceOfCoverMayBeAdjustedBasedOnLifetimeHealthCoverloading);
            builder.CloseElement();

            if (!string.IsNullOrEmpty(ViewModel.ProductWebpage))
            {
                RenderProductInfoLink(builder, 12);
            }

            // The container div is emitted even when ArrearText is empty; only the inner alert
            // depends on it.
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "alert-div-contanier");
            builder.AddAttribute(15, ScopeAttribute);
            if (!string.IsNullOrEmpty(ViewModel.ArrearText))
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "alert-div");
                builder.AddAttribute(18, ScopeAttribute);
                builder.OpenComponent<Alert>(19);
                // IsArrearAmount is passed as the Alert's PaymentAmount, and ArrearText is
                // rendered as markdown in the error style.
                builder.AddAttribute(20, "PaymentAmount", ViewModel.IsArrearAmount);
                builder.AddAttribute(21, "MarkDownMessage", ViewModel.ArrearText);
                builder.AddAttribute(22, "Style", AlertStyle.Error);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderReviewContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content-container");
            builder.AddAttribute(2, ScopeAttribute);

            // Unlike the success rows, these pass hasSubTitle true, so a subtitle such as the
            // current premium appears under the new premium; a null subtitle is still passed
            // through.
            RenderLabelAndValue(builder, 3, "Hospital cover", ViewModel.SelectedHospitalCoverName, true, ViewModel.HospitalCoverNameSubTitle);
            RenderLabelAndValue(builder, 4, "Extras cover", ViewModel.SelectedExtrasCoverName, true, ViewModel.ExtrasCoverNameSubTitle);
            RenderLabelAndValue(builder, 5, "Premium", ViewModel.NewPremiumText, true, ViewModel.CurrentPremiumText);
            RenderLabelAndValue(builder, 6, "UPDATED COVER START DATE", ViewModel.EffectiveDate, false, null);

            // The info message is left out while the view model is busy, and it is inserted as raw
            // markup rather than encoded text.
            if (!string.IsNullOrEmpty(ViewModel.ReviewInfoMessage) && !ViewModel.IsBusy)
            {
                builder.OpenElement(7, "section");
                builder.AddAttribute(8, "class", "page__need-help font-subheadline");
                builder.AddAttribute(9, ScopeAttribute);
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "font-subheadline muted");
                builder.AddAttribute(12, ScopeAttribute);
                builder.OpenElement(13, "p");
                builder.AddAttribute(14, ScopeAttribute);
                builder.AddContent(15, new MarkupString(ViewModel.ReviewInfoMessage));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // When there is no product webpage, an empty placeholder div takes the link's place.
            if (!string.IsNullOrEmpty(ViewModel.ProductWebpage))
            {
                RenderProductInfoLink(builder, 16);
            }
            else
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "placeHolder");
                builder.AddAttribute(19, ScopeAttribute);
                builder.CloseElement();
            }

            // The two hospital warnings are checked separately, so both can appear together; the
            // first is a markdown resource and the second is plain view-model text.
            if (ViewModel.ChangeCoverRequestHelper.ShowOptingOutHospitalCoverWarning)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "hospital-warning-label font-subheadline");
                builder.AddAttribute(22, ScopeAttribute);
                builder.OpenComponent<MarkdownLabel>(23);
                builder.AddAttribute(24, "Markdown", Resources.OptingOutOfHospitalCoverMeansLifetimeHealthCoverLoadingMayBecomeApplicable);
                builder.CloseComponent();
                builder.CloseElement();
            }

            if (ViewModel.ChangeCoverRequestHelper.ShowLegacyHospitalCoverWarning)
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "hospital-warning-label font-subheadline");
                builder.AddAttribute(27, ScopeAttribute);
                builder.AddContent(28, ViewModel.LegacyCoverWarningText);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Opening a region gives the helper its own sequence space, so it can number its frames 0
        /// to 5 whatever sequence the caller passes; the callers pass 3 to 7, and each passed value
        /// should be used at only one call site. For example, with hasSubTitle false, the SubTitle
        /// attribute is not set at all, so LabelAndValue keeps its own default.
        /// </summary>
        private void RenderLabelAndValue(RenderTreeBuilder builder, int sequence, string label, string value, bool hasSubTitle, string subTitle)
        {
            // Returning before OpenRegion means an empty or null value leaves no frame at all, not
            // an empty row.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            builder.OpenRegion(sequence);
            builder.OpenComponent<LabelAndValue>(0);
            builder.AddAttribute(1, "Label", (object)label);
            builder.AddAttribute(2, "Value", (object)value);
            if (hasSubTitle)
            {
                builder.AddAttribute(3, "SubTitle", (object)subTitle);
            }
            builder.AddAttribute(4, "UseVerticalPosition", true);
            builder.AddAttribute(5, "BorderTop", false);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The sequence argument lets the same link be placed at different positions in both
        /// screens (12 in the dialog, 16 in the review) without clashing frame numbers.
        /// </summary>
        private void RenderProductInfoLink(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "productInfo_container");
            // The whole container is clickable, covering both the caption and the icon, and each
            // click is routed to LinkClicked.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LinkClicked));
            builder.AddAttribute(3, ScopeAttribute);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "font-caption-1 productInfo_div");
            builder.AddAttribute(6, ScopeAttribute);
            builder.AddContent(7, Resources.ProductInformatioNPDF);
            builder.CloseElement();
            builder.AddMarkupContent(8, " ");
            builder.OpenComponent<Img>(9);
            builder.AddAttribute(10, "Value", (object)IconDownload);
            builder.AddAttribute(11, "Height", (int?)20);
            builder.AddAttribute(12, "Width", (int?)20);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private async Task Next()
        {
            // The flow page awaits this task, so it sees when the view model's command has
            // completed.
            await ViewModel.NextCommand.ExecuteAsync();
        }

        private void HasAcceptedChangedHandler(bool e)
        {
            // Only stores the flag; the re-render triggered by the EventCallback feeds it back to
            // BaseFlowPage.
            ViewModel.HasAccepted = e;
        }

        /// <summary>
        /// The click handler checks OpenProductPDFCommand for null first, so when the view model
        /// supplies no command the click does nothing.
        /// </summary>
        private async void LinkClicked()
        {
            if (ViewModel.OpenProductPDFCommand != null)
            {
                await ViewModel.OpenProductPDFCommand.ExecuteAsync();
            }
        }
    }
}
