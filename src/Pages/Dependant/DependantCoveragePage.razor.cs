/*
 * Renders the dependant coverage screen inside BaseContentPage and decides whether a next button
 * appears, what it says and what it does. These choices come from the view model's ShowReview and
 * ShowTransfer flags. BuildRenderTree asks GetNextButtonText for the label, and passes OnNext as
 * the handler only when one of the flags is set, so the two methods must agree on those flags.
 * When transfer is offered, two radio buttons share the group name "transferCover". OnNext reads
 * the chosen value back through a JavaScript call and runs the matching view model command, or
 * sets ErrorText when no usable choice comes back.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Dependant
{
    [Route("/dependant/Coverage")]
    public class DependantCoveragePage : ViewModelComponent<DependantCoverageViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextBtnText", GetNextButtonText());
            // With both flags false the handler is null, which matches the null label from
            // GetNextButtonText, so no action is wired to the button.
            builder.AddAttribute(3, "UpdateFunction", ViewModel.ShowReview || ViewModel.ShowTransfer ? new Func<Task>(OnNext) : null);
            builder.AddAttribute(4, "AddContainerGap", true);
            builder.AddAttribute(5, "AddTopMargin", true);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MarkdownLabel>(7);
                content.AddAttribute(8, "Markdown", ViewModel.Heading);
                content.CloseComponent();
                content.AddMarkupContent(9, "\r\n    ");
                content.OpenElement(10, "p");
                content.AddAttribute(11, "class", "font-subheadline");
                content.AddAttribute(12, "b-7daolwe69q");
                content.OpenComponent<MarkdownLabel>(13);
                content.AddAttribute(14, "Markdown", ViewModel.Description);
                content.CloseComponent();
                content.CloseElement();
                // The radio options appear only when transfer is offered. Their Value strings
                // "true" and "false" are exactly what OnNext parses, so changing them sends every
                // choice to the error branch.
                if (ViewModel.ShowTransfer)
                {
                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "class", "radio-question__answers radio-question__answers--wider");
                    content.AddAttribute(17, "b-7daolwe69q");
                    content.OpenComponent<RadioField>(18);
                    // This group name must match the name that OnNext passes to getRadioValue.
                    content.AddAttribute(19, "Name", "transferCover");
                    content.AddAttribute(20, "Id", "Transfer_Yes");
                    content.AddAttribute(21, "Value", "true");
                    content.AddAttribute(22, "IconId", "button_icon_new_cover");
                    content.AddAttribute(23, "Label", Resources.TransferToSingleCoverPolicy);
                    content.CloseComponent();
                    content.AddMarkupContent(24, "\r\n            ");
                    content.OpenComponent<RadioField>(25);
                    content.AddAttribute(26, "Name", "transferCover");
                    content.AddAttribute(27, "Id", "Transfer_No");
                    content.AddAttribute(28, "Value", "false");
                    content.AddAttribute(29, "IconId", "button_icon_expiring_cover");
                    content.AddAttribute(30, "Label", Resources.ImHappyForCoverageToExpire);
                    content.CloseComponent();
                    content.CloseElement();
                }
                // The callback message is shown independently of the review and transfer flags, so
                // it can appear alongside the radio options.
                if (ViewModel.ShowCallbackMessage)
                {
                    content.OpenElement(31, "div");
                    content.AddAttribute(32, "class", "callback-message-container font-subheadline center-text");
                    content.AddAttribute(33, "b-7daolwe69q");
                    content.OpenComponent<MarkdownLabel>(34);
                    content.AddAttribute(35, "Markdown", ViewModel.CallbackMessage);
                    content.CloseComponent();
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Get the text for the next button.
        /// </summary>
        /// <returns>String, to be displayed as Next Button text, or null when there is no next button.</returns>
        public string? GetNextButtonText()
        {
            // ShowReview is checked first, so when both flags are set the label is the review
            // text, even though OnNext also runs the transfer step.
            if (ViewModel.ShowReview)
                return Resources.ReviewCoverOptions;
            else if (ViewModel.ShowTransfer)
                return Resources.Next;
            else
                return null;
        }

        /// <summary>
        /// Function to call on clicking next button.
        /// </summary>
        /// <returns>Task</returns>

        public async Task OnNext()
        {
            // The two checks are not exclusive: with both flags true, the review command runs
            // first and then the transfer choice is read and acted on.
            if (ViewModel.ShowReview)
            {
                await ViewModel.ReviewCoverCommand.ExecuteAsync(null);
            }
            if (ViewModel.ShowTransfer)
            {
                // The value of the radio group is read through JS interop and comes back as a
                // string, not a bool.
                var isTransfer = await JS.InvokeAsync<string>("getRadioValue", "transferCover");

                bool value;
                // bool.TryParse accepts "true" or "false" in any letter case. A null result or any
                // other text falls through to the error branch.
                if (isTransfer != null && bool.TryParse(isTransfer, out value))
                {
                    if (value)
                    {
                        await ViewModel.TransferCoverCommand.ExecuteAsync(null);
                    }
                    else
                    {
                        await ViewModel.EndCoverCommand.ExecuteAsync(null);
                    }
                }
                else
                {
                    // No command runs on this path, so the user stays on this page with ErrorText
                    // set.
                    ViewModel.ErrorText = Resources.PleaseSelectAnOption;
                }
            }
        }
    }
}
