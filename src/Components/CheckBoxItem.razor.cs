/*
 * Renders a checkbox whose label is arbitrary child content. It supports optional disabling, an
 * optional link beside the box and a person id reported with each change. Changes from the input
 * flow through the IsChecked setter. The setter raises both a plain bool callback and a callback
 * carrying the pair of personId and the new state.
 */
using MobileHealthFund.Web.Helpers;
using Microsoft.AspNetCore.Components;
using MvvmCross.Commands;
using MobileHealthFund.Web.Models;

namespace MobileHealthFund.Web.Components
{
    public class CheckBoxItem : ComponentBase
    {
        [Parameter]
        public bool UseBlockDisplayForLabel { get; set; }


        [Parameter]
        public bool BottomBorderEnabled { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public string? LinkText { get; set; }

        [Parameter]
        public Func<Task>? LinkFunction { get; set; }

        [Parameter]
        public bool IsDisabled { get; set; } = false;

        /// <summary>
        /// A new id for each instance links the label to the input, so clicking the child content
        /// toggles the box.
        /// </summary>
        Guid _id = Guid.NewGuid();

        bool _isChecked;

        [Parameter]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value)
                    return;

                _isChecked = value;

                // Both callbacks are started without being awaited. For example, unchecking the
                // item for person 7 raises false and then (7, false).
                IsCheckedChanged.InvokeAsync(value);
                IsCheckedChangedWithValue.InvokeAsync((personId, _isChecked));
            }
        }

        private void ButtonClicked()
        {
            IsChecked = !IsChecked;
        }

        [Parameter]
        public EventCallback<bool> IsCheckedChanged { get; set; }
        [Parameter]
        public EventCallback<(int,bool)> IsCheckedChangedWithValue { get; set; }

        /// <summary>
        /// Read at the moment of each change, so the pair carries whatever id the parent has set by
        /// then.
        /// </summary>
        [Parameter]
        public int personId { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form__field-group checkbox__field-group");
            __builder.AddAttribute(2, "b-d3ruc2kgzj");
            __builder.OpenElement(3, "input");
            __builder.AddAttribute(4, "type", "checkbox");
            __builder.AddAttribute(5, "id", (object)_id);
            __builder.AddAttribute(6, "class", "checkbox u-focus-keyboard--focus-rect");
            // When true the browser blocks the user from toggling the box, but a parent can still
            // change IsChecked through the parameter.
            __builder.AddAttribute(7, "disabled", IsDisabled);
            __builder.AddAttribute(8, "checked", BindConverter.FormatValue(IsChecked));
            __builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, new Action<bool>(__value => IsChecked = __value), IsChecked));
            __builder.SetUpdatesAttributeName("checked");
            __builder.AddAttribute(10, "b-d3ruc2kgzj");
            __builder.CloseElement();
            __builder.AddMarkupContent(11, "\n    <span class=\"u-focus-rect\" b-d3ruc2kgzj></span>\n    ");
            __builder.OpenElement(12, "label");
            __builder.AddAttribute(13, "for", (object)_id);
            // UseBlockDisplayForLabel adds the block class to the label; otherwise only the base
            // classes apply.
            __builder.AddAttribute(14, "class", "checkbox-item__label font-body-medium " + (UseBlockDisplayForLabel ? "block" : ""));
            __builder.AddAttribute(15, "b-d3ruc2kgzj");
            __builder.AddContent(16, ChildContent);
            __builder.CloseElement();
            // The link is rendered only when it has visible text and a function to run. The
            // function is awaited on click, and this component re-renders afterwards.
            if (!string.IsNullOrWhiteSpace(LinkText) && LinkFunction != null)
            {
                __builder.OpenElement(17, "a");
                __builder.AddAttribute(18, "class", "font-subheadline");
                __builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await LinkFunction.Invoke()));
                __builder.AddAttribute(20, "b-d3ruc2kgzj");
                __builder.AddContent(21, LinkText);
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
