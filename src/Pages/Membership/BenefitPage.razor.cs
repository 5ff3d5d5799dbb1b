/*
 * Renders the benefits screen under MenuLayout with an optional disclaimer, one BenefitLimitArc
 * per benefit limit, and a waiting-period note, all fed from the view model that is also handed to
 * the wrapping BaseContentPage. When the view model has a product webpage URL, the note gains a
 * further-information sentence and a link to that page.
 */
using Blazored.Modal;
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;
using Refit;
using System.Net.Http;
using FusionCore = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Route("/benefit")]
    [Layout(typeof(Web.Shared.MenuLayout))]
    public class BenefitPage : ViewModelComponent<FusionCore.ViewModels.BenefitViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(3, "div");
                content.AddAttribute(4, "class", "content");
                content.AddAttribute(5, "b-oag36gaxbp");

                // A null, empty or whitespace-only disclaimer produces no element at all rather
                // than an empty div.
                if (!string.IsNullOrWhiteSpace(ViewModel.Disclaimer))
                {
                    content.OpenElement(6, "div");
                    content.AddAttribute(7, "class", "font-subheadline-muted disclaimer");
                    content.AddAttribute(8, "b-oag36gaxbp");
                    content.AddContent(9, ViewModel.Disclaimer);
                    content.CloseElement();
                }

                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "arc-collection");
                content.AddAttribute(12, "b-oag36gaxbp");
                // Every arc reuses sequence number 13 and is matched by position between renders;
                // an empty BenefitLimits list just leaves the arc-collection div empty.
                foreach (BenefitLimit benefitLimit in ViewModel.BenefitLimits)
                {
                    content.OpenComponent<Web.Shared.BenefitLimitArc>(13);
                    content.AddAttribute(14, "BenefitLimit", benefitLimit);
                    content.CloseComponent();
                }
                content.CloseElement();

                // Both branches print the waiting-period text with the same classes, and only the
                // else branch appends the further-information sentence and link, so a
                // whitespace-only URL counts as no URL.
                if (string.IsNullOrWhiteSpace(ViewModel.ProductWebpage))
                {
                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "class", "font-subheadline-muted disclaimer-margin");
                    content.AddAttribute(17, "b-oag36gaxbp");
                    content.AddContent(18, FusionCore.Resources.SubjectToWaitingPeriods);
                    content.CloseElement();
                }
                else
                {
                    content.OpenElement(19, "div");
                    content.AddAttribute(20, "class", "font-subheadline-muted disclaimer-margin");
                    content.AddAttribute(21, "b-oag36gaxbp");
                    content.AddContent(22, FusionCore.Resources.SubjectToWaitingPeriods);
                    content.AddContent(23, " ");
                    content.AddContent(24, FusionCore.Resources.ForFurtherInformationPleaseSee);
                    content.OpenElement(25, "a");
                    content.AddAttribute(26, "href", ViewModel.ProductWebpage);
                    content.AddAttribute(27, "target", "_blank");
                    // The link opens in a new tab; noopener and noreferrer keep the opened page
                    // from reaching this window or seeing the referring URL, and nofollow marks
                    // the link for crawlers.
                    content.AddAttribute(28, "rel", "noopener noreferrer nofollow");
                    content.AddAttribute(29, "b-oag36gaxbp");
                    content.AddContent(30, FusionCore.Resources.ProductDescription);
                    content.CloseElement();
                    content.CloseElement();
                }

                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
