/*
 * Renders the detail view of one claim from ViewModel.Claim inside a BaseContentPage with content
 * padding turned off. A header shows an icon that depends on the claim's status, the benefit
 * amount split into whole dollars and a separate cents span, the service description, the provider
 * name and, when the view model allows it, a status line. Below it a column of ListItem rows shows
 * reason, service type, claim id, provider id, address, fee, Medicare benefit, service date and
 * paid date. Several of those rows appear only when their value is present or a view-model flag is
 * set. Claim, Claim.Service and Claim.Provider are read without null checks in the header, so they
 * must be set before the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Extensions;
using MobileHealthFund.Web.Shared;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Claims
{
    /// <summary>
    /// Maps "/claim" to this page inside MenuLayout; the route has no parameters, so which claim is
    /// shown comes entirely from the view model.
    /// </summary>
    [Route("/claim")]
    [Layout(typeof(MenuLayout))]
    public class ClaimPage : ViewModelComponent<ClaimViewModel>
    {
        /// <summary>
        /// Each builder call carries a sequence number that Blazor's diffing uses to match frames
        /// between renders. Each number belongs to one place in the code and must stay unique and
        /// unchanged there, including inside the conditional blocks, or updates can replace or
        /// mismatch elements.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            __builder.AddAttribute(2, "ContentPaddingDisabled", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            // The whole claim layout is passed as ChildContent, a RenderFragment written with a
            // second builder, so BaseContentPage places it within its own markup.
            __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(4, "section");
                __builder2.AddAttribute(5, "b-lku6lidi73");
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "content-card__subtitle-container");
                __builder2.AddAttribute(8, "b-lku6lidi73");
                __builder2.OpenElement(9, "div");
                __builder2.AddAttribute(10, "class", "claim-page__icon-container");
                __builder2.AddAttribute(11, "b-lku6lidi73");
                // Approved claims get no modifier: claimIconClass is null, and concatenating null
                // adds nothing, so the class below is just "claim-page__icon ". Every other status
                // yields "claim-page__icon claim-icon--pending".
                string claimIconClass = ViewModel.Claim.Status != Fusion.MobileHealthFund.Core.Models.ClaimStatus.Approved ? $"claim-icon--pending" : null;
                __builder2.OpenElement(12, "svg");
                __builder2.AddAttribute(13, "alt", ViewModel.Claim.EffectiveType.ToString());
                __builder2.AddAttribute(14, "class", "claim-page__icon " + 
                claimIconClass);
                __builder2.AddAttribute(15, "height", "60");
                __builder2.AddAttribute(16, "width", "60");
                __builder2.AddAttribute(17, "b-lku6lidi73");
                __builder2.OpenElement(18, "use");
                // The sprite reference comes from the same EffectiveType that supplies the alt
                // text above, resolved through GetIcon and AssetHelper.GetSvgPath.
                __builder2.AddAttribute(19, "href", AssetHelper.GetSvgPath(ViewModel.Claim.EffectiveType.GetIcon()));
                __builder2.AddAttribute(20, "b-lku6lidi73");
                __builder2.CloseElement();
                __builder2.CloseElement();
                // Closes use, svg and the icon container in that order; the subtitle container
                // stays open until after the optional status label.
                __builder2.CloseElement();

                // When HideBenefitAmount is set the amount label is left out entirely and the
                // service description follows the icon directly.
                if(!ViewModel.Claim.HideBenefitAmount)
                {
                    // Cents are the fractional part times 100, truncated rather than rounded. For
                    // 123.45 the fraction 0.45 gives 45. For 7.05 it gives 5, which the "00"
                    // format pads to "05".
                    var cents = Math.Truncate((ViewModel.Claim.BenefitAmount - Math.Truncate(ViewModel.Claim.BenefitAmount)) * 100);
                    var centsStringVal = cents.ToString("00");
                    // A whole amount such as 80 yields 0 here and is shown as ".00".
                    if (cents == 0)
                    {
                        centsStringVal = "00";
                    }
                    // Dollars are truncated too, so 123.45 renders as "$123", a space, and then
                    // the span holding ".45".
                    var rawAmount = Math.Truncate(ViewModel.Claim.BenefitAmount);

                    __builder2.OpenElement(21, "label");
                    __builder2.AddAttribute(22, "class", "claim-page__subtitle-benefit-amount font-large-title");
                    __builder2.AddAttribute(23, "b-lku6lidi73");
                    __builder2.AddContent(24, "$");
                    __builder2.AddContent(25, rawAmount);
                    __builder2.AddContent(26, " ");
                    // The cents sit in their own span with a separate font class, so they can be
                    // styled apart from the dollar figure.
                    __builder2.OpenElement(27, "span");
                    __builder2.AddAttribute(28, "class", "font-amount-cent-dollar");
                    __builder2.AddAttribute(29, "id", "cent-span");
                    __builder2.AddAttribute(30, "b-lku6lidi73");
                    __builder2.AddContent(31, ".");
                    __builder2.AddContent(32, centsStringVal);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(33, "label");
                __builder2.AddAttribute(34, "class", "claim-page__subtitle-service-description font-title-3");
                __builder2.AddAttribute(35, "b-lku6lidi73");
                __builder2.AddContent(36, ViewModel.Claim.Service.Description);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(37, "\n            ");
                __builder2.OpenElement(38, "label");
                __builder2.AddAttribute(39, "class", "claim-page__subtitle-provider-name font-subheadline");
                __builder2.AddAttribute(40, "b-lku6lidi73");
                __builder2.AddContent(41, ViewModel.Claim.Provider.Name);
                __builder2.CloseElement();

                // ShowClaimStatus controls only this text line; the pending icon modifier above
                // depends on Claim.Status alone.
                if (ViewModel.ShowClaimStatus)
                {
                    __builder2.OpenElement(42, "label");
                    __builder2.AddAttribute(43, "class", "claim-page__subtitle-status font-subheadline");
                    __builder2.AddAttribute(44, "b-lku6lidi73");
                    __builder2.AddContent(45, ViewModel.Claim.ClaimStatusDescription);
                    __builder2.CloseElement();
                }
                // Closes the subtitle container; the next div holds the detail rows.
                __builder2.CloseElement();
                __builder2.AddMarkupContent(46, "\n        ");
                __builder2.OpenElement(47, "div");
                __builder2.AddAttribute(48, "class", "claim-page__data");
                __builder2.AddAttribute(49, "b-lku6lidi73");

                // Text-valued rows are skipped when their value is null or empty, so a claim
                // without a reason shows no blank row.
                if (!string.IsNullOrEmpty(ViewModel.Claim.Reason))
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(50);
                    __builder2.AddAttribute(51, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.ClaimAssessmentCodeReason));
                    __builder2.AddAttribute(52, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.Reason));
                    __builder2.CloseComponent();
                }

                // Service type is gated by a view-model flag rather than by its value, and
                // displays Service.Code rather than the description shown in the header.
                if(ViewModel.ShowServiceType)
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(53);
                    __builder2.AddAttribute(54, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.ClaimServiceType));
                    __builder2.AddAttribute(55, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.Service.Code));
                    __builder2.CloseComponent();
                }

                if(!string.IsNullOrEmpty(ViewModel.Claim.ClaimId))
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(56);
                    __builder2.AddAttribute(57, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.ClaimId));
                    __builder2.AddAttribute(58, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.ClaimId));
                    __builder2.CloseComponent();
                }

                // The null-conditional lookup turns a missing Provider into a null code, which
                // IsNullOrEmpty treats as absent, so the row is skipped instead of throwing.
                if (!string.IsNullOrEmpty(ViewModel.Claim.Provider?.ProviderCode))
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(59);
                    __builder2.AddAttribute(60, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.ProviderId));
                    __builder2.AddAttribute(61, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.Provider?.ProviderCode));
                    __builder2.CloseComponent();
                }

                // The address row appears whenever an Address object exists; its text is whatever
                // that type's ToString returns.
                if (ViewModel.Claim.Provider?.Address != null)
                {
                    var addressToDisplay = ViewModel.Claim.Provider?.Address?.ToString();
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(62);
                    __builder2.AddAttribute(63, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.Address));
                    __builder2.AddAttribute(64, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(addressToDisplay));
                    __builder2.CloseComponent();
                }

                // The service fee row is always present and uses the claim's preformatted
                // FeeDisplayText.
                __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(65);
                __builder2.AddAttribute(66, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.ServiceFee));
                __builder2.AddAttribute(67, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.FeeDisplayText));
                __builder2.CloseComponent();

                if(ViewModel.ShowMedicareBenefit)
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(68);
                    __builder2.AddAttribute(69, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.MedicareBenefit));
                    __builder2.AddAttribute(70, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.MedicareBenefitDisplayText));
                    __builder2.CloseComponent();
                }

                __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(71);
                __builder2.AddAttribute(72, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.ServiceDate));
                // Formats the date as full weekday name, day without a leading zero, full month
                // name and four-digit year, using the current culture's names.
                __builder2.AddAttribute(73, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.ServiceDate.ToString("dddd d MMMM yyyy")));
                __builder2.CloseComponent();

                // A paid date needs both conditions: the flag must be set and the claim must be
                // Approved. It shows ClaimStatusEffectiveDate in the same format as the service
                // date.
                if (ViewModel.ShowClaimPaidDate && ViewModel.Claim.Status == Fusion.MobileHealthFund.Core.Models.ClaimStatus.Approved)
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.ListItem>(74);
                    __builder2.AddAttribute(75, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.PaidDate));
                    __builder2.AddAttribute(76, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Claim.ClaimStatusEffectiveDate.ToString("dddd d MMMM yyyy")));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        [Inject]
        public ClaimSearchViewModel ClaimSearchViewModel { get; set; }

        /// <summary>
        /// Runs the browser-side goBack function through JS interop and completes when that call
        /// returns; an error thrown in JavaScript surfaces as an exception from this task.
        /// </summary>
        private async Task BackClicked()
        {
            await JS.InvokeVoidAsync("goBack");
        }

        /// <summary>
        /// Blazor fills [Inject] properties, private ones included, before the component
        /// initializes, so JS is available in any handler.
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; }
    }
}
