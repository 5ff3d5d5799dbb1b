/*
 * Shows the terms and conditions as a full page at /termsandconditionsalt under the menu layout.
 * The content page gets the resource title, and the terms text goes inside a styled container.
 */
using Fusion.MobileHealthFund.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace MobileHealthFund.Web.Pages.TermsAndConditions
{
    [Layout(typeof(MenuLayout))]
    [Route("/termsandconditionsalt")]
    public class TermsAndConditionsAltPage : ViewModelComponent<TermsAndConditionsAltViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            __builder.AddAttribute(2, "Title", Resources.TermsAndConditions);

            __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(4, "div");
                __builder2.AddAttribute(5, "class", "terms-and-conditions__container");
                __builder2.AddAttribute(6, "b-7g4y8qjzv9");
                // The ?. stops a null Content from throwing here. The text is cast to
                // MarkupString, so it is inserted as raw HTML rather than encoded.
                __builder2.AddContent(7, (MarkupString)ViewModel.Content?.Text);
                __builder2.CloseElement();

            }));
            __builder.CloseComponent();
        }
    }
}
