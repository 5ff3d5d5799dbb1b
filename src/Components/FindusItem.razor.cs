/*
 * Renders one contact row: an SVG icon looked up by name through AssetHelper, a muted caption, and
 * a link that shows UrlDisplay and points at Url.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Components
{
    public class FindusItem : ComponentBase
    {
        [Parameter] public string Label { get; set; }
        [Parameter] public string Url { get; set; }
        [Parameter] public string UrlDisplay { get; set; }
        [Parameter] public bool IsPhone { get; set; }
        [Parameter] public bool IsEmail { get; set; }
        [Parameter] public string EntryImageUri { get; set; }

        [Inject] public AssetHelper AssetHelper { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "conatiner");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "id", "img-div");
            builder.OpenElement(4, "svg");
            builder.AddAttribute(5, "alt");
            builder.AddAttribute(6, "class", "menu-icon");
            builder.AddAttribute(7, "height", "24");
            builder.AddAttribute(8, "width", "24");
            builder.OpenElement(9, "use");
            // EntryImageUri is resolved through AssetHelper.GetSvgPath, the same way the other
            // components turn SVG names into hrefs.
            builder.AddAttribute(10, "href", AssetHelper.GetSvgPath(EntryImageUri));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "id", "col-2");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "font-caption-2-muted");
            builder.AddContent(15, Label);
            builder.CloseElement();

            // The link text comes from UrlDisplay, so the shown text and the real href can differ.
            builder.OpenElement(16, "a");
            builder.AddAttribute(17, "class", "font-body-medium value ");
            builder.AddAttribute(18, "href", Url);
            if (Url != null && Url.StartsWith("https://"))
            {
                builder.AddAttribute(19, "target", "_blank");
                builder.AddAttribute(20, "rel", "noopener noreferrer nofollow");
            }
            builder.AddContent(21, UrlDisplay);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
