/*
 * Renders a labelled checkbox bound two-way to IsChecked, with an optional image before the label
 * text. The input's change event writes the new value through the IsChecked setter. The setter
 * stores the value and raises IsCheckedChanged only when the value really changes. A per-instance
 * id ties the label to the input, so clicking the label toggles the box.
 */
using Microsoft.AspNetCore.Components;

namespace MobileHealthFund.Web.Components
{
    public class CheckBoxField : ComponentBase
    {
        [Parameter]
        public string? Label { get; set; }

        /// <summary>
        /// Generated once per instance and used both as the input id and as the label's for
        /// attribute.
        /// </summary>
        Guid _id = Guid.NewGuid();

        [Inject]
        public Helpers.AssetHelper? AssetHelper { get; set; }

        [Parameter]
        public Models.SvgImg? SvgImg { get; set; }


        bool _isChecked;

        [Parameter]
        public bool IsChecked
        {
            get { return _isChecked; }
            // Every assignment goes through here, including a parent passing a new parameter
            // value, so the callback fires for changes the parent makes too. The callback is
            // started without being awaited.
            set
            {
                // Skipping equal values stops a parent that echoes the value back through the
                // binding from raising the callback again.
                if (_isChecked == value)
                    return;

                _isChecked = value;

                IsCheckedChanged.InvokeAsync(value);
            }
        }

        private void ButtonClicked()
        {
            IsChecked = !IsChecked;
        }

        [Parameter]
        public EventCallback<bool> IsCheckedChanged { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form__field-group checkbox__field-group");
            __builder.AddAttribute(2, "b-svwqlrqxtz");
            __builder.OpenElement(3, "input");
            __builder.AddAttribute(4, "type", "checkbox");
            __builder.AddAttribute(5, "id", (object)_id);
            __builder.AddAttribute(6, "class", "checkbox u-focus-keyboard--focus-rect");
            __builder.AddAttribute(7, "checked", BindConverter.FormatValue(IsChecked));
            // The binder converts the checkbox's change event to a bool and assigns it through the
            // IsChecked setter.
            __builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder(this, new Action<bool>(__value => IsChecked = __value), IsChecked));
            __builder.SetUpdatesAttributeName("checked");
            __builder.AddAttribute(9, "b-svwqlrqxtz");
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\n    <span class=\"u-focus-rect\" b-svwqlrqxtz></span>\n    ");
            __builder.OpenElement(11, "label");
            __builder.AddAttribute(12, "for", (object)_id);
            __builder.AddAttribute(13, "class", "checkbox__label font-body-medium");
            __builder.AddAttribute(14, "b-svwqlrqxtz");
            // With an image, the 24 by 24 icon comes before the label text, which uses
            // checkbox__span-image. Without one, the text uses checkbox__span.
            if (SvgImg != null)
            {
                __builder.OpenComponent<MobileHealthFund.Web.Components.Img>(15);
                __builder.AddAttribute(16, "Value", (object)SvgImg);
                __builder.AddAttribute(17, "Height", (object)(int?)24);
                __builder.AddAttribute(18, "Width", (object)(int?)24);
                __builder.CloseComponent();
                __builder.AddMarkupContent(19, "\n            ");
                __builder.OpenElement(20, "span");
                __builder.AddAttribute(21, "class", "checkbox__span-image");
                __builder.AddAttribute(22, "b-svwqlrqxtz");
                __builder.AddContent(23, Label);
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(24, "span");
                __builder.AddAttribute(25, "class", "checkbox__span");
                __builder.AddAttribute(26, "b-svwqlrqxtz");
                __builder.AddContent(27, Label);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
