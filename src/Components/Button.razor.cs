/*
 * Renders one clickable control in one of two forms. When Url is non-empty it is an anchor that
 * navigates; otherwise it is a button element whose click runs Execute. Both forms use the same
 * class string and the same optional left icon, title span and right icon. Each icon is drawn by
 * the Img component with IconClass, IconHeight and IconWidth. Execute awaits Function first and
 * then Command, so a caller may supply either or both.
 */
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Models;
using MvvmCross.Commands;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components
{
    public class Button : ComponentBase
    {
        [Parameter]
        public string? Id { get; set; }

        [Parameter]
        public string? Title { get; set; }

        [Parameter]
        public string? AriaLabel { get; set; }

        /// <summary>
        /// Executed after Function, with Parameter as its argument. It is ignored when Url is set,
        /// because the anchor has no click handler.
        /// </summary>
        [Parameter]
        public IMvxAsyncCommand? Command { get; set; }

        [Parameter]
        public Func<Task>? Function { get; set; }

        /// <summary>
        /// Any non-empty value switches rendering to an anchor, so Id, AriaLabel, IsSubmit,
        /// Function and Command go unused in that case.
        /// </summary>
        [Parameter]
        public string? Url { get; set; }

        [Parameter]
        public object? Parameter { get; set; }

        /// <summary>
        /// Lower-cased into a CSS class name; for example, ButtonStyle.Arrow becomes arrow.
        /// </summary>
        [Parameter]
        public ButtonStyle Style { get; set; }

        [Parameter]
        public bool IsSubmit { get; set; }

        /// <summary>
        /// Passed on to Img as an object value. Null leaves out the left icon.
        /// </summary>
        [Parameter]
        public IImage? IconLeft { get; set; }

        [Parameter]
        public IImage? IconRight { get; set; }

        [Parameter]
        public string? IconClass { get; set; }

        [Parameter]
        public int? IconHeight { get; set; }

        [Parameter]
        public int? IconWidth { get; set; }

        [Parameter]
        public bool WidthAuto { get; set; }

        [Inject]
        public Helpers.AssetHelper? AssetHelper { get; set; }

        /// <summary>
        /// Function is awaited to completion before Command starts, so if Function throws, Command
        /// does not run.
        /// </summary>
        private async Task Execute()
        {
            if (Function != null)
                await Function.Invoke();

            if (Command != null)
                await Command.ExecuteAsync(Parameter);
        }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (!string.IsNullOrEmpty(Url))
        {
        __builder.OpenElement(0, "a");
        // An address starting with a slash opens in the same tab, giving _self. Anything else,
        // such as an absolute web address, gives _blank and opens a new tab.
        __builder.AddAttribute(1, "target", 
                 Url.StartsWith("/") ? "_self" : "_blank"
        );
        __builder.AddAttribute(2, "href", 
      Url
        );
        // With WidthAuto true and Style Arrow the class begins auto-width arrow. The literal
        // separator and the keyboard-focus class follow it.
        __builder.AddAttribute(3, "class", 
                 (WidthAuto ? "auto-width" : "full-width") + " " + Style.ToString().ToLowerInvariant() + " | u-focus-keyboard--button"
        );
        __builder.AddAttribute(4, "b-flvv9ax417");
         if (IconLeft != null)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.Img>(5);
            __builder.AddAttribute(6, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                 IconLeft
            ));
            __builder.AddAttribute(7, "ClassName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                     IconClass
            ));
            __builder.AddAttribute(8, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                   IconHeight
            ));
            __builder.AddAttribute(9, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                  IconWidth
            ));
            __builder.CloseComponent();
        }
        __builder.OpenElement(10, "span");
        __builder.AddAttribute(11, "b-flvv9ax417");
// The title sits in a span between the icons, so the markup order is left icon, text, right icon.
__builder.AddContent(12, Title);
        __builder.CloseElement();
         if (IconRight != null)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.Img>(13);
            __builder.AddAttribute(14, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                 IconRight
            ));
            __builder.AddAttribute(15, "ClassName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                     IconClass
            ));
            __builder.AddAttribute(16, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                   IconHeight
            ));
            __builder.AddAttribute(17, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                  IconWidth
            ));
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
    else
    {
        // Without a Url a real button element is used, so the id, aria-label and type attributes
        // apply.
        __builder.OpenElement(18, "button");
        __builder.AddAttribute(19, "id", 
  Id
        );
        __builder.AddAttribute(20, "aria-label", 
          AriaLabel
        );
        // IsSubmit true lets the button submit an enclosing form. Type button stops it from doing
        // so.
        __builder.AddAttribute(21, "type", 
                   IsSubmit ? "submit" : "button"
        );
        __builder.AddAttribute(22, "class", 
                 (WidthAuto ? "auto-width" : "full-width") + " " + Style.ToString().ToLowerInvariant() + " | u-focus-keyboard--button"
        );
        // The handler is created against this component, so it re-renders after Execute completes.
        __builder.AddAttribute(23, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await Execute()));
        __builder.AddAttribute(24, "b-flvv9ax417");
         // Icons are optional on each side. Both reuse IconClass and the same height and width, so
         // left and right icons cannot be sized separately.
         if (IconLeft != null)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.Img>(25);
            __builder.AddAttribute(26, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                 IconLeft
            ));
            __builder.AddAttribute(27, "ClassName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                     IconClass
            ));
            __builder.AddAttribute(28, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                   IconHeight
            ));
            __builder.AddAttribute(29, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                  IconWidth
            ));
            __builder.CloseComponent();
        }
        __builder.OpenElement(30, "span");
        __builder.AddAttribute(31, "b-flvv9ax417");
        __builder.AddContent(32, Title);
        __builder.CloseElement();
         if (IconRight != null)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.Img>(33);
            __builder.AddAttribute(34, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(
                 IconRight
            ));
            __builder.AddAttribute(35, "ClassName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                     IconClass
            ));
            __builder.AddAttribute(36, "Height", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                   IconHeight
            ));
            __builder.AddAttribute(37, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(
                  IconWidth
            ));
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
}
}
