/*
 * Renders the confirmation screen shown at /rebatedeclaration/success. BuildRenderTree wraps
 * everything in a BaseContentPage with its subtitle turned off. BuildContent places a BaseDialog
 * inside it whose button runs the view model's ViewDashboardCommand. BuildDialogContent fills that
 * dialog's body with two markdown blocks, read from the view model each time the page renders.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/success")]
    public class RebateDeclarationSuccessPage : ViewModelComponent<RebateDeclarationSuccessViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildContent);
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseDialog>(4);
            builder.AddAttribute(5, "MainText", Resources.RebateSubmittedTitle);
            builder.AddAttribute(6, "Buttontext", "Proceed to dashboard");
            // The command object itself is handed over, so the dialog decides when to execute it;
            // this page neither wraps nor awaits it.
            builder.AddAttribute(7, "Command", ViewModel.ViewDashboardCommand);
            builder.AddAttribute(8, "ArrowIconOnLeft", false);
            builder.AddAttribute(9, "ShowContent", true);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds two sibling divs: the updated success text in the success-message box, then the
        /// description in subheadline type. Both go through MarkdownLabel, so the view model's
        /// strings are rendered as markdown rather than as plain text.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "page__success-message center-text");
            builder.OpenComponent<MarkdownLabel>(13);
            builder.AddAttribute(14, "Markdown", ViewModel.UpdatedSuccessText);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n\n        ");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "font-subheadline");
            builder.OpenComponent<MarkdownLabel>(18);
            builder.AddAttribute(19, "Markdown", ViewModel.SuccessDescription);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
