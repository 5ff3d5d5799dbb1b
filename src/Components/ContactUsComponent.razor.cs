/*
 * Blazor component that renders a contact-us view model passed in by its parent.
 */
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;

namespace MobileHealthFund.Web.Components
{
    public partial class ContactUsComponent : ComponentBase
    {
        [Parameter]
        public ContactUsViewModel ViewModel { get; set; }

    }
}
