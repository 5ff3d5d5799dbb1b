/*
 * Renders the terms text as raw HTML inside a BaseModalPage. It carries no Route attribute, so it
 * cannot be reached by URL. The ?. on Content avoids a throw when no content has been loaded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace MobileHealthFund.Web.Pages.TermsAndConditions
{
    public class TermsAndConditionsPage : ViewModelDialogComponent<TermsAndConditionsViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseModalPage>(0);
            __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(2, (MarkupString)ViewModel.Content?.Text);
            }));
            __builder.CloseComponent();
        }
    }
}
