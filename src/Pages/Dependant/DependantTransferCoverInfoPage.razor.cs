/*
 * Explains how transferring cover works in one of two forms, chosen by the view model's
 * ShowAlternateFlow flag. Without the flag, the page shows a numbered three-step guide and a next
 * button; with it, a single block of alternate text and no next button. The same flag drives the
 * button text, the button handler and the content, so all three switch together. AddStep emits
 * each step as one fixed block of elements, starting at a given sequence number. NextClicked
 * forwards the button press to NextCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{

    [Route("/dependant/TransferCoverInfo")]
    public class DependantTransferCoverInfoPage : ViewModelComponent<DependantTransferCoverInfoViewModel>
    {

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            // A null label together with a null handler removes the next button in the alternate
            // flow.
            builder.AddAttribute(2, "NextBtnText", ViewModel.ShowAlternateFlow ? null : Resources.Next);
            builder.AddAttribute(3, "UpdateFunction", ViewModel.ShowAlternateFlow ? null : new Func<Task>(NextClicked));
            builder.AddAttribute(4, "AddTopMargin", true);
            builder.AddAttribute(5, "AddBottomMargin", true);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                if (!ViewModel.ShowAlternateFlow)
                {
                    content.OpenElement(7, "h3");
                    content.AddAttribute(8, "class", "font-title-3");
                    content.AddAttribute(9, "b-rs5hnkh6zt");
                    content.OpenComponent<MarkdownLabel>(10);
                    content.AddAttribute(11, "Markdown", Resources.TransferringIsAsEasyAs123);
                    content.CloseComponent();
                    content.CloseElement();

                    // Each AddStep call uses 22 sequence numbers, from base to base + 21. So bases
                    // 12, 34 and 56 cover 12–33, 34–55 and 56–77 without overlap, and the
                    // alternate branch starts at 78. Adding elements to AddStep means moving these
                    // bases and every later number.
                    AddStep(content, 12, "step-1", "1", Resources.ProvideSomeDetails, Resources.ProvideSomeDetailsDescription);
                    AddStep(content, 34, "step-2", "2", Resources.WellFollowUpWithACall, Resources.WellFollowUpWithACallDescription);
                    AddStep(content, 56, "step-3", "3", Resources.ThatsIt, Resources.ThatsItDescription);
                    // Returning here ends the fragment early, so the alternate text below is not
                    // rendered together with the steps.
                    return;
                }

                content.OpenElement(78, "p");
                content.AddAttribute(79, "class", "font-body center-text");
                content.AddAttribute(80, "b-rs5hnkh6zt");
                content.OpenComponent<MarkdownLabel>(81);
                content.AddAttribute(82, "Markdown", ViewModel.AlternateFlowText);
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes one step: an SVG icon with alt text, followed by a content div that holds a title
        /// paragraph and a body paragraph. Offsets from sequence run from 0 to 21, which keeps each
        /// call's numbers stable across renders so Blazor can diff each step against its previous
        /// self.
        /// </summary>
        private static void AddStep(RenderTreeBuilder content, int sequence, string iconId, string alt, string title, string body)
        {
            content.OpenElement(sequence, "div");
            content.AddAttribute(sequence + 1, "class", "key-info");
            content.AddAttribute(sequence + 2, "b-rs5hnkh6zt");
            content.OpenComponent<SvgImage>(sequence + 3);
            content.AddAttribute(sequence + 4, "Id", iconId);
            content.AddAttribute(sequence + 5, "Alt", alt);
            content.AddAttribute(sequence + 6, "Width", (int?)16);
            content.AddAttribute(sequence + 7, "Height", (int?)16);
            content.AddAttribute(sequence + 8, "ClassName", "key-info__icon");
            content.CloseComponent();
            content.AddMarkupContent(sequence + 9, "\n            ");
            content.OpenElement(sequence + 10, "div");
            content.AddAttribute(sequence + 11, "class", "key-info__content");
            content.AddAttribute(sequence + 12, "b-rs5hnkh6zt");
            content.OpenElement(sequence + 13, "p");
            content.AddAttribute(sequence + 14, "class", "key-info__title font-body-medium");
            content.AddAttribute(sequence + 15, "b-rs5hnkh6zt");
            // AddContent writes the title and body as plain text, so any markup in these resource
            // strings is escaped rather than rendered, unlike the MarkdownLabel used for the
            // heading.
            content.AddContent(sequence + 16, title);
            content.CloseElement();
            content.AddMarkupContent(sequence + 17, "\n                ");
            content.OpenElement(sequence + 18, "p");
            content.AddAttribute(sequence + 19, "class", "key-info__body font-subheadline");
            content.AddAttribute(sequence + 20, "b-rs5hnkh6zt");
            content.AddContent(sequence + 21, body);
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
        }

        private async Task NextClicked()
        {
            await ViewModel.NextCommand.ExecuteAsync(null);
        }

    }

}
