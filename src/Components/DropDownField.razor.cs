/*
 * Renders a labelled native select bound to an ISelectableItem, with optional helper or error text
 * below it. Items are shown and matched by Name: BuildRenderTree writes one option per item and
 * sets the select's value to the selected item's Name. SelectionChanged maps the chosen text back
 * to an item and assigns SelectedItem, whose setter reports the change to the parent through
 * SelectedItemChanged.
 */
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace MobileHealthFund.Web.Components;
public class DropDownField : ComponentBase, IDisposable
{
    private DotNetObjectReference<TextField> objRef;

    [Inject] private IJSRuntime JS { get; set; }

    /// <summary>
    /// Per-instance ids link the label to this select and the select to its info span, so several
    /// fields on one page do not collide.
    /// </summary>
    private string _id = Guid.NewGuid().ToString();
    private string _infoId = Guid.NewGuid().ToString();
    /// <summary>
    /// The error style needs both IsError and non-blank InfoText; IsError with no text leaves the
    /// group unstyled.
    /// </summary>
    private bool _hasError => IsError && !string.IsNullOrWhiteSpace(InfoText);

    [Parameter] public string Label { get; set; }

    private string _selectedValue { get; set; }

    private ISelectableItem _selectedItem;
    [Parameter] public ISelectableItem SelectedItem
    {
        get => _selectedItem;
        set
        {
            // The same reference counts as no change and raises no event. Parameter assignment
            // from the parent also passes through this setter, so a new value from the parent
            // raises SelectedItemChanged too.
            if (_selectedItem == value) return;
            _selectedItem = value;
            SelectedItemChanged.InvokeAsync(value);
        }
    }

    [Parameter] public IList<ISelectableItem> Items { get; set; }
    [Parameter] public string InfoText { get; set; }
    [Parameter] public string Autocomplete { get; set; } = "on";
    [Parameter] public bool IsError { get; set; }
    [Parameter] public EventCallback<ISelectableItem> SelectedItemChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form__field-group select-field-group " + (_hasError ? "error" : ""));

        builder.OpenElement(2, "select");
        builder.AddAttribute(3, "id", _id);
        builder.AddAttribute(4, "value", SelectedItem?.Name ?? "");
        builder.AddAttribute(5, "class", "select-field " + (SelectedItem == null ? "select-field-no-value" : "") + " font-body-medium | u-focus-keyboard--focus-rect");
        builder.AddAttribute(6, "autocomplete", Autocomplete);
        builder.AddAttribute(7, "aria-describedby", !string.IsNullOrWhiteSpace(InfoText) ? _infoId : "");
        builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SelectionChanged));

        // A blank first option lets the select show no choice while SelectedItem is null.
        builder.OpenElement(9, "option");
        builder.AddAttribute(10, "value");
        builder.CloseElement();

        // Items must be non-null here, since the loop enumerates it.
        foreach (var item in Items)
        {
            builder.OpenElement(11, "option");
            builder.AddAttribute(12, "value", item.Name);
            builder.AddContent(13, item.Name);
            builder.CloseElement();
        }

        builder.CloseElement();

        builder.AddMarkupContent(14, "<span class=\"u-focus-rect\"></span>");

        builder.OpenElement(15, "label");
        builder.AddAttribute(16, "for", _id);
        builder.AddAttribute(17, "class", "select-field-label font-body-medium");
        builder.AddContent(18, Label);
        builder.CloseElement();

        if (!string.IsNullOrWhiteSpace(InfoText))
        {
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "font-subheadline " + (IsError ? "error-text" : "info-text"));
            builder.AddAttribute(21, "id", _infoId);
            builder.AddContent(22, InfoText);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private void SelectionChanged(ChangeEventArgs e)
    {
        var selectedValueString = e.Value.ToString();
        if (string.IsNullOrWhiteSpace(selectedValueString))
        {
            SelectedItem = null;
        }

        // The lookup is by Name, so with duplicate names the first match wins, and text that
        // matches no item leaves SelectedItem null.
        SelectedItem = Items.FirstOrDefault(i => i.Name == selectedValueString);
    }

    public void Dispose() => objRef?.Dispose();
}
