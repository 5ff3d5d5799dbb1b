/*
 * Page at /not-found, shown inside NotFoundHeaderLayout, that renders a single paragraph saying
 * nothing exists at the requested address.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages
{
    [Layout(typeof(NotFoundHeaderLayout))]
    [Route("/not-found")]
    public class NotFound : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<p b-px1o2m61q3>Sorry, there's nothing at this address.</p>");
        }
    }
}
