using Fusion.MobileHealthFund.Core;
using MobileHealthFund.Web.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MobileHealthFund.Web.Components;

/// <summary>
/// Renders a list item with title and content.  Formatted to be using with <see cref="List"/>
/// </summary>
public class ListItem : ComponentBase
{
    /// <summary>
    /// Label text (smaller)
    /// </summary>
    [Parameter]
    public string Label { get; set; }

    /// <summary>
    /// Value, a string by default
    /// </summary>
    [Parameter]
    public string Value { get; set; }

    /// <summary>
    /// True if the value is HTML Markup
    /// </summary>
    [Parameter]
    public bool IsHtmlMarkUp { get; set; } = false;

    /// <summary>
    /// Show the edit button
    /// </summary>
    [Parameter]
    public bool ShowEdit { get; set; }

    /// <summary>
    /// Render a custom edit function
    /// </summary>
    [Parameter]
    public Func<Task>? EditFunction { get; set; }

    /// <summary>
    /// The alt text for the edit button
    /// </summary>
    [Parameter]
    public string EditAltText { get; set; } = Resources.Edit;

    /// <summary>
    /// The unique field for the value element
    /// </summary>
    Guid _valueId = Guid.NewGuid();

    [Inject]
    public AssetHelper AssetHelper { get; set; }

    /// <summary>
    /// Content uses sequence 9 or 10 depending on IsHtmlMarkUp, so switching the flag replaces the
    /// content frame instead of reusing it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "list-item__container");

        builder.OpenElement(2, "label");
        builder.AddAttribute(3, "class", "font-caption-2 muted");
        builder.AddAttribute(4, "for", _valueId);
        builder.AddContent(5, Label);
        builder.CloseElement();

        builder.OpenElement(6, "span");
        builder.AddAttribute(7, "id", _valueId);
        builder.AddAttribute(8, "class", "font-body-medium");
        // When IsHtmlMarkUp is true, Value goes in as raw markup with no encoding. Otherwise
        // Blazor encodes it as text.
        if (IsHtmlMarkUp)
            builder.AddContent(9, new MarkupString(Value));
        else
            builder.AddContent(10, Value);
        builder.CloseElement();

        // The edit button needs both ShowEdit and a non-null EditFunction. ShowEdit alone renders
        // nothing.
        if (ShowEdit && EditFunction != null)
        {
            builder.OpenElement(11, "button");
            // The accessible name comes from Label, not EditAltText. For example, Label "Email"
            // gives "Edit Email". EditAltText only fills the alt attribute.
            builder.AddAttribute(12, "aria-label", "Edit " + Label);
            builder.AddAttribute(13, "type", "button");
            builder.AddAttribute(14, "class", "list-item__edit-button u-focus-keyboard--button");
            // Using this component as the callback receiver makes it re-render once the
            // EditFunction task completes.
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditFunction()));
            builder.AddAttribute(16, "alt", EditAltText);

            builder.OpenComponent<SvgImage>(17);
            builder.AddAttribute(18, "Id", "ui_edit");
            // An empty Alt keeps the icon decorative, since the button's aria-label already names
            // the action.
            builder.AddAttribute(19, "Alt", "");
            builder.AddAttribute(20, "Width", (int?)20);
            builder.AddAttribute(21, "Height", (int?)20);
            builder.CloseComponent();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
