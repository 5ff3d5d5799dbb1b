/*
 * Renders a content block as a section with an image on one side and a title, text and optional
 * primary button on the other, all read from ViewModel, which must be non-null. The image source
 * is resolved by AssetHelper unless it is already an absolute https address. The section is
 * labelled by its own heading through UniqueId.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;
using System;

namespace MobileHealthFund.Web.Components;
public class EmptyBenefitsComponent : ComponentBase
{
    /// <summary>
    /// This id is shared by the section's aria-labelledby and the heading's id, so each instance is
    /// labelled by its own title.
    /// </summary>
    public string UniqueId = Guid.NewGuid().ToString();

    [Inject] public AssetHelper AssetHelper { get; set; }
    [Parameter] public ContentBlock ViewModel { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "aria-labelledby", "title_" + UniqueId);
        builder.AddAttribute(2, "class", "benefits-empty-limits");

        builder.OpenElement(3, "div");
        // ImageOnLeft only switches a modifier class; the element order in the tree stays the
        // same.
        builder.AddAttribute(4, "class", "benefits-empty-limits-image " + (ViewModel.ImageOnLeft ? "benefits-empty-limits-image-left" : "benefits-empty-limits-image-right"));

        string imageSource;
        // There are three cases: no image falls back to the default promo SVG, an https address in
        // any letter case is used unchanged, and anything else, such as "promo.png", is resolved
        // through AssetHelper.Get.
        if (string.IsNullOrEmpty(ViewModel.Image))
            imageSource = AssetHelper.GetSvgPath("promo_banner_image_default");
        else if (ViewModel.Image.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
            imageSource = ViewModel.Image;
        else
            imageSource = AssetHelper.Get(ViewModel.Image);

        builder.OpenElement(5, "img");
        builder.AddAttribute(6, "alt", ViewModel.ImageAltText);
        builder.AddAttribute(7, "class", "img-width");
        builder.AddAttribute(8, "src", imageSource);
        builder.AddAttribute(9, "height", "240");
        builder.AddAttribute(10, "width", "240");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "benefits-empty-limits-content");

        builder.OpenElement(13, "div");
        builder.OpenElement(14, "h2");
        builder.AddAttribute(15, "id", "title_" + UniqueId);
        builder.AddAttribute(16, "class", "benefits-empty-limits-title font-title-1");
        builder.AddContent(17, ViewModel.Title);
        builder.CloseElement();
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "benefits-empty-limits-text font-body");
        builder.AddContent(20, ViewModel.Text);
        builder.CloseElement();
        builder.CloseElement();

        // The button and its wrapper div appear only when ButtonLabel has visible text; Url is
        // passed through without a check.
        if (!string.IsNullOrWhiteSpace(ViewModel.ButtonLabel))
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "benefits-empty-limits-button");
            builder.OpenComponent<Button>(23);
            builder.AddAttribute(24, "Url", ViewModel.Url);
            builder.AddAttribute(25, "Title", ViewModel.ButtonLabel);
            builder.AddAttribute(26, "Style", ButtonStyle.Primary);
            builder.AddAttribute(27, "WidthAuto", true);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }
}
