/*
 * Renders a div holding one RadioButton<T> per Options entry, labelled by the key and carrying the
 * value, and reports a picked value to the parent through ValueChanged. Value, ValueChanged and
 * ValueExpression form the usual Blazor set for two-way binding with @bind-Value, so the parent
 * decides whether Value changes, and the group re-renders from it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components
{
    public class RadioGroup<T> : Microsoft.AspNetCore.Components.ComponentBase
    {
        [Parameter]
        public string Name { get; set; }

        [Parameter]
        public Dictionary<string, T> Options { get; set; }

        [Parameter]
        public string IconId { get; set; }

        [Parameter]
        public T Value { get; set; }
        [Parameter]
        public EventCallback<T> ValueChanged { get; set; }
        [Parameter]
        public Expression<Func<T>> ValueExpression { get; set; }

        Task UpdateValue(T value)
        {
            Console.WriteLine("here, with value: " + value.ToString());
            // The callback's task is not awaited, so UpdateValue completes before the parent has
            // handled the new value.
            ValueChanged.InvokeAsync(value);
            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class");
            // Buttons appear in the dictionary's enumeration order; an empty Options renders an
            // empty div.
            foreach (var (key, value) in Options)
            {
                // A new 32-hex-digit id is made for every option on every render, so ids are not
                // stable across re-renders.
                var id = Guid.NewGuid().ToString("N");
                __builder.OpenComponent<RadioButton<T>>(2);
                __builder.AddAttribute(3, "Name", (object)(Name));
                __builder.AddAttribute(4, "Id", (object)(id));
                __builder.AddAttribute(5, "Value", (object)(value));
                __builder.AddAttribute(6, "IconId", (object)(IconId));
                __builder.AddAttribute(7, "Label", (object)(key));
                __builder.AddAttribute(8, "OnClickFunction", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(this, UpdateValue));
                // Compared as strings, so distinct values with the same ToString all appear
                // checked; a null Value or option compares as null.
                __builder.AddAttribute(9, "IsChecked", (object)(value?.ToString() == Value?.ToString()));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
    }
}
