/*
 * Renders Message as text inside one styled div for a success message. A null Message leaves the
 * div empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Components
{
    public class SuccessNotification : ComponentBase
    {
        [Parameter] public string Message { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "font-subheadline page__success-message");
            builder.AddContent(2, Message);
            builder.CloseElement();
        }
    }
}
