/*
 * Maps "/contactusweb" to a page inside MenuLayout that renders ContactUsWebComponent and hands it
 * this page's ContactUsWebViewModel. All contact content and behaviour therefore live in that
 * component and its view model.
 */
using Microsoft.AspNetCore.Components;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;


namespace MobileHealthFund.Web.Pages.ContactUs
{
    [Route("/contactusweb")]
    [Layout(typeof(MenuLayout))]
    public class ContactUsPage : ViewModelComponent<ContactUsWebViewModel>
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.ContactUsWebComponent>(0);
            __builder.AddAttribute(1, "ViewModel", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.ContactUsWebViewModel>(ViewModel));
            __builder.CloseComponent();
        }
    }
}
