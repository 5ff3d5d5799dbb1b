/*
 * Blazor component that renders a web contact-us view model supplied by its parent.
 */
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;

namespace MobileHealthFund.Web.Components
{
    public partial class ContactUsWebComponent : ComponentBase
    {
        [Parameter]
        public ContactUsWebViewModel ViewModel { get; set; }

    }
}
