/*
 * Serves the /contactus route under the register-header layout and hands all rendering to
 * ContactUsComponent, passing this page's view model to it so the component reads and drives that
 * view model.
 */
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn
{
    [Layout(typeof(RegisterHeaderLayout))]
    [Route("/contactus")]
    public class ContactUsPage : ViewModelComponent<ContactUsViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<ContactUsComponent>(0);
            __builder.AddAttribute(1, "ViewModel", ViewModel);
            __builder.CloseComponent();      
        }
    }
}
