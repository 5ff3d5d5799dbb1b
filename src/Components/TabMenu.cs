/*
 * Tabbed panel container. TabMenuItem children get this instance through a CascadingValue and call
 * Register, which adds them to Children in order and re-renders. With more than one child, the
 * menu draws a tab strip of hidden radios and labels; it always draws one panel per child and
 * shows only the one whose Value equals SelectedValue. Clicking a tab runs SetValue, which updates
 * SelectedValue and raises SelectedValueChanged for two-way binding. After each render, script
 * functions are called on the root element.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MobileHealthFund.Web.Components
{
    public class TabMenu<TValue> : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public TValue SelectedValue { get; set; }
        [Parameter] public EventCallback<TValue> SelectedValueChanged { get; set; }
        [Parameter] public string AriaLabel { get; set; }
        [Inject] IJSRuntime JS { get; set; }

        /// <summary>
        /// A per-instance Guid keeps radio and panel ids distinct when several menus share a page.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();
        /// <summary>
        /// Filled only by Register and never emptied. Its order sets tab order and numbering.
        /// </summary>
        List<TabMenuItem<TValue>> Children = new List<TabMenuItem<TValue>>();
        ElementReference TabMenuElement;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "data-tabmenu");
            // Captures the root div for the JS calls in OnAfterRenderAsync.
            builder.AddElementReferenceCapture(2, value => TabMenuElement = value);

            // Cascades this instance to ChildContent so items can find the menu and register.
            builder.OpenComponent<CascadingValue<TabMenu<TValue>>>(3);
            builder.AddAttribute(4, "Value", this);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.AddContent(6, ChildContent);
            }));
            builder.CloseComponent();

            // With one child there is no tab strip, only its panel.
            if (Children.Count > 1)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "role", "tablist");
                builder.AddAttribute(9, "aria-label", AriaLabel);
                builder.AddAttribute(10, "class", "type-switcher-container");

                builder.OpenComponent<InputRadioGroup<TValue>>(11);
                builder.AddAttribute(12, "Value", SelectedValue);
                // Only stores the value and does not raise SelectedValueChanged. The parent is
                // notified through the onclick handler's SetValue.
                builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<TValue>(this, __value => { SelectedValue = __value; }));
                // InputRadioGroup derives from InputBase, which needs a ValueExpression to
                // identify the bound field.
                builder.AddAttribute(14, "ValueExpression", (System.Linq.Expressions.Expression<Func<TValue>>)(() => SelectedValue));
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(groupBuilder =>
                {
                    var i = 0;
                    foreach (var child in Children)
                    {
                        i++;
                        // Numbering starts at 1 and matches the panel loop below, so aria-controls
                        // points at the right panel. With _id "x", the second child gets
                        // "tab-radio-x_2" and "tab-panel-x_2".
                        var radioId = $"tab-radio-{_id}_{i}";
                        var panelId = $"tab-panel-{_id}_{i}";
                        var isSelectedTab = child.Value.Equals(SelectedValue);

                        groupBuilder.OpenComponent<InputRadio<TValue>>(16);
                        groupBuilder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetValue(child.Value)));
                        // The radio stays hidden; the label's for attribute makes the label the
                        // visible click target.
                        groupBuilder.AddAttribute(18, "style", "display: none;");
                        groupBuilder.AddAttribute(19, "class", "form-check-input visuallyhidden");
                        groupBuilder.AddAttribute(20, "id", radioId);
                        groupBuilder.AddAttribute(21, "Value", child.Value);
                        groupBuilder.CloseComponent();

                        groupBuilder.AddContent(22, "                    ");

                        groupBuilder.OpenElement(23, "label");
                        groupBuilder.AddAttribute(24, "role", "tab");
                        groupBuilder.AddAttribute(25, "aria-controls", panelId);
                        groupBuilder.AddAttribute(26, "aria-selected", isSelectedTab ? "true" : "false");
                        // Only the selected tab is in the keyboard tab order.
                        groupBuilder.AddAttribute(27, "tabindex", isSelectedTab ? 0 : -1);
                        groupBuilder.AddAttribute(28, "class", "type-switcher type-switcher-label font-body-medium " + (isSelectedTab ? "selected" : ""));
                        groupBuilder.AddAttribute(29, "for", radioId);
                        groupBuilder.AddContent(30, child.Title);
                        groupBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            }

            // Every child's panel is rendered and the others are hidden with display none, so
            // their content stays in the DOM.
            var panelIndex = 0;
            foreach (var child in Children)
            {
                panelIndex++;
                var panelId = $"tab-panel-{_id}_{panelIndex}";
                var isSelectedTab = child.Value.Equals(SelectedValue);

                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "aria-label", child.Title + " Form");
                builder.AddAttribute(33, "id", panelId);
                builder.AddAttribute(34, "role", "tabpanel");
                builder.AddAttribute(35, "class", "tabpanel");
                builder.AddAttribute(36, "tabindex", "0");
                builder.AddAttribute(37, "style", "display: " + (isSelectedTab ? "block" : "none"));
                builder.AddContent(38, child.ChildContent);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// tabmenu.applyToElement runs once on first render. tabmenu.focusOnTab runs after every
        /// render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

            if (firstRender)
            {
                await JS.InvokeVoidAsync("tabmenu.applyToElement", TabMenuElement);
            }

            await JS.InvokeVoidAsync("tabmenu.focusOnTab", TabMenuElement);
        }

        /// <summary>
        /// Sets SelectedValue locally before awaiting the parent callback, so this component shows
        /// the new tab even if the parent does not bind back.
        /// </summary>
        private async Task SetValue(TValue value)
        {
            // The default equality comparer handles a null SelectedValue. Picking
            // the tab that is already selected does not notify the parent.
            if (!EqualityComparer<TValue>.Default.Equals(SelectedValue, value))
            {
                SelectedValue = value;

                await SelectedValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// A null item is ignored. Nothing checks for duplicates, so registering the same item
        /// twice lists it twice. Each call re-renders the menu.
        /// </summary>
        public void Register(TabMenuItem<TValue> item)
        {
            if (item is not null && Children is not null)
            {
                Children.Add(item);
                StateHasChanged();
            }
        }
    }
}
