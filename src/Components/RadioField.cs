/*
 * Renders one clickable radio option. A wrapping div, when clicked, passes the type parameter to
 * OnClickFunction. Inside it are a visually hidden radio input and a label tied to that input by
 * Id. The label shows an SvgImage icon and the Label text.
 */
using System;
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MobileHealthFund.Web.Components
{
    public class RadioField : ComponentBase
    {
        private Guid _id = Guid.NewGuid();

        [Parameter] public string Name { get; set; }

        [Parameter] public string Id { get; set; }

        [Parameter] public string Value { get; set; }

        [Parameter] public string IconId { get; set; }

        [Parameter] public string Label { get; set; }

        [Parameter] public ChangeCoverType type { get; set; }

        [Parameter] public Action<ChangeCoverType> OnClickFunction { get; set; }

        [Parameter] public bool UseForAddPeople { get; set; }

        /// <summary>
        /// Sends the type parameter to the callback, not the Value string. When no callback is set,
        /// a click does nothing.
        /// </summary>
        private void OnClicked()
        {
            if (OnClickFunction != null)
            {
                OnClickFunction(type);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form__field-group radio__field-group");
            // The handler sits on the wrapper div, so clicks on the label, icon or text all reach
            // it. Because the callback is created with this as receiver, Blazor re-renders this
            // component after each click.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClicked));

            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "type", "radio");
            builder.AddAttribute(5, "name", Name);
            builder.AddAttribute(6, "id", Id);
            builder.AddAttribute(7, "Value", Value);
            builder.AddAttribute(8, "class", "form-check-input visuallyhidden");
            builder.CloseElement();

            builder.AddMarkupContent(9, "\r\n    ");

            builder.OpenElement(10, "label");
            // Linking the label to the input through Id makes a click on the label select the
            // radio. If Id is null, the label is not linked to the input.
            builder.AddAttribute(11, "for", Id);
            // When UseForAddPeople is false, the class string keeps a trailing space. Otherwise it
            // gains add-people-label.
            builder.AddAttribute(12, "class", "radio-field-label font-subheadline " + (UseForAddPeople ? "add-people-label" : ""));

            builder.OpenComponent<SvgImage>(13);
            builder.AddAttribute(14, "Id", IconId);
            builder.AddAttribute(15, "Width", (int?)40);
            builder.AddAttribute(16, "Height", (int?)40);
            builder.AddAttribute(17, "ClassName", "horizontal-center");
            builder.CloseComponent();

            builder.AddMarkupContent(18, "\r\n        ");

            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "button-text");
            builder.AddContent(21, Label);
            builder.CloseElement();

            // Closes the label, which holds the icon and text; the next call closes the wrapper
            // div.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
