/*
 * Renders one label and value row as a div holding a label, a value span and an optional subtitle
 * span. Boolean parameters choose the layout, borders, padding and text weight.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Components;

/// <summary>
/// A data row on screen.  Used for label-value pairs and titled title-body pairs
/// </summary>
public class LabelAndValue : ComponentBase
{
    [Parameter]
    public string Label { get; set; }

    [Parameter]
    public string Value { get; set; }

    [Parameter]
    public bool BorderTop { get; set; } = true;

    [Parameter]
    public bool BorderBottom { get; set; } = false;

    [Parameter]
    public bool UseVerticalPosition { get; set; } = false;

    [Parameter]
    public string SubTitle { get; set; } = null;

    [Parameter]
    public bool UseForPersonCard { get; set; } = false;

    [Parameter]
    public bool AlwaysHorizontal { get; set; } = false;

    [Parameter]
    public bool IsBold { get; set; } = false;

    /// <summary>
    /// The unique field for the value element
    /// </summary>
    Guid _valueId = Guid.NewGuid();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The classes are joined with spaces whether or not each one is on. With the defaults this
        // gives "label-value-container  border-top" followed by blank gaps, which browsers ignore.
        builder.AddAttribute(1, "class",
            (UseVerticalPosition ? "label-vertical-value-container" : "label-value-container") + "  "
            + (BorderTop ? "border-top" : "") + " "
            + (BorderBottom ? "border-bottom" : "") + " "
            + (UseForPersonCard ? "small-padding" : "") + " "
            + (AlwaysHorizontal ? "label-value-container-row" : ""));

        builder.OpenElement(2, "label");
        builder.AddAttribute(3, "class", "font-caption-2 muted label");
        // The label's for attribute and the span's id share this instance's Guid, which links the
        // label to its value.
        builder.AddAttribute(4, "for", _valueId);
        builder.AddContent(5, Label);
        builder.CloseElement();

        builder.OpenElement(6, "span");
        builder.AddAttribute(7, "id", _valueId);
        // UseForPersonCard switches the value text from the body style to the smaller caption
        // style.
        builder.AddAttribute(8, "class", " " + (UseForPersonCard ? "font-caption-1" : "font-body-medium") + "  " + (IsBold ? "bold" : "") + " value");
        builder.AddContent(9, Value);
        builder.CloseElement();

        // The subtitle span is added only when SubTitle holds text other than whitespace.
        if (!string.IsNullOrWhiteSpace(SubTitle))
        {
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "id", _valueId);
            builder.AddAttribute(12, "class", "font-caption-1 subtitle");
            builder.AddContent(13, SubTitle);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
