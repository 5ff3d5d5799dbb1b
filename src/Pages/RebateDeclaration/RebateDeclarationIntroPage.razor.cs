/*
 * Renders the rebate declaration intro route by building a render tree by hand: a BaseFlowPage
 * receives the view model, an awaitable next action, a false sign-in help flag and the intro text
 * as its child content.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/intro")]
    public class RebateDeclarationIntroPage : ViewModelComponent<RebateDeclarationIntroViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The numbers passed with each call are fixed sequence numbers that Blazor uses to
            // match nodes between renders, so they stay constant per call site.
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "NextCommand", new Func<Task>(async () =>
            {
                await ViewModel.NextCommand.ExecuteAsync();
            }));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // With no intro content, the flow page still renders, just with an empty body.
                if (ViewModel.RebateDeclarationIntroContent != null)
                {
                    childBuilder.OpenElement(5, "div");
                    childBuilder.AddAttribute(6, "class", "rebate-content font-subheadline content-card__content");
                    childBuilder.AddAttribute(7, "b-zske57anvu");
                    // The MarkupString cast makes Text render as raw HTML, not as encoded text.
                    childBuilder.AddContent(8, (MarkupString)ViewModel.RebateDeclarationIntroContent.Text);
                    childBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
        }
    }
}
