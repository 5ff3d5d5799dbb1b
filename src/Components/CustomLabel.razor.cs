/*
 * Renders a read-only caption and value pair, optionally followed by an icon button whose click
 * runs a caller-supplied async delegate. BuildRenderTree writes the two labels first. It adds the
 * button only when an icon type is set, taking the button's SVG href from EntryImageUri, which
 * maps the icon type through AssetHelper. ButtonClicked forwards the click to Function.
 */
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Components;
public class CustomLabel : ComponentBase
{
    [Parameter] public string Value { get; set; }
    [Parameter] public bool IsHtmlMarkUp { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public EntryIconType EntryIconType { get; set; }
    /// <summary>
    /// Optional async action for the icon button; when it is null, a click does nothing.
    /// </summary>
    [Parameter] public Func<Task> Function { get; set; }
    [Inject] public AssetHelper AssetHelper { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "custom-label");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "custom-label__col-1");
        builder.OpenElement(4, "label");
        builder.AddAttribute(5, "class", "custom-label__label font-caption-2");
        builder.AddContent(6, Label);
        builder.CloseElement();
        builder.OpenElement(7, "label");
        builder.AddAttribute(8, "class", "custom-label__value font-body-medium");
        // Only a value marked IsHtmlMarkUp, whose parts the caller has encoded, goes in as markup.
        // Any other value is encoded as text.
        if (IsHtmlMarkUp)
            builder.AddContent(9, (MarkupString)Value);
        else
            builder.AddContent(10, Value);
        builder.CloseElement();
        builder.CloseElement();

        // The button is emitted only for a non-default EntryIconType, so a label built without an
        // icon type shows the caption and value alone.
        if (EntryIconType != default)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "custom-label__col-2");
            builder.OpenElement(12, "button");
            // Both the accessible name and the tooltip read "Edit " plus the caption, whatever
            // icon is shown; with Label "Phone" both become "Edit Phone".
            builder.AddAttribute(13, "aria-label", "Edit " + Label);
            builder.AddAttribute(14, "title", "Edit " + Label);
            builder.AddAttribute(15, "class", "custom-label__button | u-focus-keyboard--button");
            builder.AddAttribute(16, "type", "button");
            // Creating the callback with this as receiver makes Blazor re-render this component
            // after ButtonClicked completes.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClicked));
            builder.OpenElement(18, "svg");
            builder.AddAttribute(19, "alt");
            builder.AddAttribute(20, "height", "20");
            builder.AddAttribute(21, "width", "20");
            builder.OpenElement(22, "use");
            builder.AddAttribute(23, "href", EntryImageUri);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Maps each listed icon type to the asset path of its SVG by name; any type without a case
    /// yields an empty href, so the button renders with no icon.
    /// </summary>
    private string EntryImageUri =>
        EntryIconType switch
        {
            EntryIconType.Calendar => AssetHelper.GetSvgPath("ui_reveal_date_picker"),
            EntryIconType.ClosedEyeOfVisibility => AssetHelper.GetSvgPath("ui_password_hidden"),
            EntryIconType.OpenEyeOfVisibility => AssetHelper.GetSvgPath("ui_password_visible"),
            EntryIconType.DropDown => AssetHelper.GetSvgPath("ui_reveal_arrow_down"),
            EntryIconType.Info => AssetHelper.GetSvgPath("ui_vis_icon"),
            EntryIconType.MastercardLogo => AssetHelper.GetSvgPath("ui_mastercard_icon"),
            EntryIconType.ScanBankcard => AssetHelper.GetSvgPath("ui_scan_bank_card"),
            EntryIconType.Close => AssetHelper.GetSvgPath("ui_clear"),
            EntryIconType.Edit => AssetHelper.GetSvgPath("ui_edit"),
            _ => string.Empty,
    };

    private async Task ButtonClicked()
    {
        if (Function != null)
            await Function.Invoke();
    }
}
