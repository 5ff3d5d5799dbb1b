/*
 * Renders the fixed failure screen for a rebate declaration at /rebatedeclaration/error. A
 * BaseContentPage with its subtitle turned off wraps one BaseDialog flagged as failed. The
 * dialog's main text and subtext are literal strings, not resource lookups, and it is given no
 * button or command. The view model is handed only to the outer page.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/error")]
    public class RebateDeclarationErrorPage : ViewModelComponent<RebateDeclarationErrorViewModel>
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
            builder.AddAttribute(5, "MainText", "There has been an issue with your submission.");
            builder.AddAttribute(6, "Subtext", "Unfortunately we were unable to submit your declaration. To successfully submit your declaration, please contact us.");
            builder.AddAttribute(7, "Failed", true);
            builder.CloseComponent();
        }
    }
}
