/*
 * Renders a card around a widget view model: an optional header with the model's title, a body and
 * an optional footer button. The body shows either the caller's child content or the model's
 * alert, with an optional retry button. The footer button either runs the Command parameter
 * through ViewClicked or, when Url is set, is given the Url instead. Nothing is rendered until
 * ViewModel is set, and each instance gets its own id that links the section to its heading.
 */
using Microsoft.AspNetCore.Components;
using MvvmCross.Commands;

namespace MobileHealthFund.Web.Components
{
    public class BaseWidget : ComponentBase
    {

        [Parameter]
        public Fusion.MobileHealthFund.Core.ViewModels.Widgets.BaseWidgetViewModel? ViewModel { get; set; }

        [Parameter]
        public bool HideHeader { get; set; }

        [Parameter]
        public bool HideFooter { get; set; }

      
        /// <summary>
        /// Run by the footer button only when Url is empty, and it is executed with a null
        /// argument.
        /// </summary>
        [Parameter]
        public IMvxAsyncCommand? Command { get; set; }

        [Parameter]
        public string? ViewBtnText { get; set; }

        [Parameter]
        public bool HideSearchBtn { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// When this is non-empty, the footer button is given the address instead of a click
        /// handler, so Command is not run from the footer.
        /// </summary>
        [Parameter]
        public string? Url { get; set; }

        [Inject]
        public Helpers.AssetHelper? AssetHelper { get; set; }

        /// <summary>
        /// Set once per component instance, so several widgets on one page get distinct heading
        /// ids.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        /// <summary>
        /// Awaits Command with no parameter. With no command the click does nothing.
        /// </summary>
        private async Task ViewClicked()
        {
            if (Command != null)
                await Command.ExecuteAsync(null);
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (ViewModel is not null)
            {
        __builder.OpenElement(0, "section");
        // Points the section's accessible name at the h2 whose id is built from the same UniqueId
        // below.
        __builder.AddAttribute(1, "aria-labelledby", 
                                                    "section-header_" + UniqueId
        );
        __builder.AddAttribute(2, "class", 
         "card card--hide" + (HideHeader ? "header" : "") + (HideFooter ? "footer" : "")
        );
        __builder.AddAttribute(3, "b-leug6qgjxm");
         if (!HideHeader)
        {
            __builder.OpenElement(4, "h2");
            __builder.AddAttribute(5, "id", "section-header_" + 
                                                                UniqueId
            );
            __builder.AddAttribute(6, "class", "card__header font-title-2");
            __builder.AddAttribute(7, "b-leug6qgjxm");
__builder.AddContent(8, ViewModel.Title);
            __builder.CloseElement();
        }

        // The body's corner rounding depends on widget type and footer. A benefits widget is
        // rounded on all four corners without a footer and on the top two with one. Any other
        // widget gets rounded bottom corners without a footer and no style at all with one.
        string strBorder = "";
        if (ViewModel is Fusion.MobileHealthFund.Core.ViewModels.Widgets.BenefitsWidgetViewModel)
        {
            strBorder = HideFooter ? " border-radius: 4px 4px 4px 4px " : "border-radius: 4px 4px 0px 0px";
        }
        else
        {
            strBorder = HideFooter ? "border-radius:  0px 0px 4px 4px" : "";
        }

            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "card__content");
            __builder.AddAttribute(11, "style", 
                                    strBorder
            );
            __builder.AddAttribute(12, "b-leug6qgjxm");
             // A non-empty alert replaces ChildContent entirely, so the caller's content is hidden
             // while the view model reports an alert.
             if (!string.IsNullOrEmpty(ViewModel.AlertText))
            {
                __builder.OpenElement(13, "div");
                __builder.AddAttribute(14, "class", "error-text ");
                __builder.AddAttribute(15, "b-leug6qgjxm");
                __builder.OpenElement(16, "div");
                __builder.AddAttribute(17, "class", "alert-text-container");
                __builder.AddAttribute(18, "b-leug6qgjxm");
__builder.AddContent(19, ViewModel.AlertText);
                __builder.CloseElement();
                 // The retry button appears only when the view model supplies a retry function,
                 // which the button invokes directly when clicked.
                 if (ViewModel.RetryFunction != null)
                {
                    __builder.OpenElement(20, "div");
                    __builder.AddAttribute(21, "class", "retry-button-container");
                    __builder.AddAttribute(22, "b-leug6qgjxm");
                     var img = AssetHelper.GetSvgImg("button_icon_retry", width: 15, height: 15);
                    __builder.OpenComponent<MobileHealthFund.Web.Components.Button>(23);
                    __builder.AddAttribute(24, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.Retry));
                    __builder.AddAttribute(25, "IconLeft", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MobileHealthFund.Web.Models.IImage>((
                                                                                               img
                    )));
                    // Pill style with WidthAuto gives the retry button the auto-width and pill
                    // classes, through Button's class composition.
                    __builder.AddAttribute(26, "Style", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MobileHealthFund.Web.Components.ButtonStyle>(ButtonStyle.Pill));
                    __builder.AddAttribute(27, "WidthAuto", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder.AddAttribute(28, "Function", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(
                                               ViewModel.RetryFunction
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            else
            {
__builder.AddContent(29, ChildContent);
            }
        __builder.CloseElement();
         // The footer is left out when HideFooter is true, which also changes the body's border
         // rounding chosen above.
         if (!HideFooter)
        {
            __builder.OpenElement(30, "div");
            __builder.AddAttribute(31, "class", "card__footer");
            __builder.AddAttribute(32, "b-leug6qgjxm");
 // The same arrow icon is used whichever footer branch is taken.
 var img = AssetHelper.GetSvgImg("ui_link_arrow", width: 24, height: 24);
             // An empty or null Url gives a click-driven button wired to ViewClicked. Otherwise
             // the button receives the Url, and Button then renders an anchor.
             if (string.IsNullOrEmpty(Url))
            {
                    __builder.OpenComponent<MobileHealthFund.Web.Components.Button>(33);
                    __builder.AddAttribute(34, "IconLeft", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MobileHealthFund.Web.Models.IImage>((
                            img
                    )));
                    __builder.AddAttribute(35, "title", (string)(
                            ViewBtnText
                    ));
                    __builder.AddAttribute(36, "Function", (Func<Task>)ViewClicked);
                    __builder.AddAttribute(37, "style", (ButtonStyle)(
                                       ButtonStyle.Arrow
                    ));
                    __builder.AddAttribute(38, "IconClass", (string)(
                                              "icon-input"
                    ));
                    __builder.CloseComponent();
            }
            else
            {
                    __builder.OpenComponent<MobileHealthFund.Web.Components.Button>(39);
                    __builder.AddAttribute(40, "IconLeft", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MobileHealthFund.Web.Models.IImage>((
                            img
                    )));
                    __builder.AddAttribute(41, "title", (string)(
                            ViewBtnText
                    ));
                    __builder.AddAttribute(42, "Url", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
                     Url
                    ));
                    __builder.AddAttribute(43, "style", (ButtonStyle)(
                                       ButtonStyle.Arrow
                    ));
                    __builder.AddAttribute(44, "IconClass", (string)(
                                              "icon-input"
                    ));
                    __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
        __builder.CloseElement();
    }
        }
    }
}
