/*
 * Lays out a search page as a grid: a title taken from the view model's Subtitle, then one row
 * holding optional search content, the child content and optional extra content. The parent
 * supplies the fragments and the visibility flags as parameters. Nothing is rendered until a view
 * model is set.
 */
using Microsoft.AspNetCore.Components;


namespace MobileHealthFund.Web.Components
{
    public class BaseSearchPage : ComponentBase
    {

        /// <summary>
        /// Only its Subtitle is read, as the page title. While it is null the component renders
        /// nothing at all, including ChildContent.
        /// </summary>
        [Parameter]
        public Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel? ViewModel { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public RenderFragment? SearchContent { get; set; }

        [Parameter]
        public bool ShowSearchContent { get; set; } = true;


        [Parameter]
        public bool ShowExtraContent { get; set; } = false;

        [Parameter]
        public RenderFragment? ExtraContent { get; set; }

        /// <summary>
        /// When true the grid gets the collapse-padding class; otherwise the class attribute is an
        /// empty string.
        /// </summary>
        [Parameter]
        public bool CollapsePadding { get; set; } = false;


        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (ViewModel is not null)
            {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", "container-grid");
        __builder.AddAttribute(2, "class", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(CollapsePadding ? "collapse-padding" : ""));
        __builder.AddAttribute(3, "b-5b7vduvxw8");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "id", "page-title");
        __builder.AddAttribute(6, "class", "font-page-title");
        __builder.AddAttribute(7, "b-5b7vduvxw8");
__builder.AddContent(8, ViewModel.Subtitle);
        __builder.CloseElement();
        __builder.AddMarkupContent(9, "\n    ");
        __builder.OpenElement(10, "div");
        // The row id picks the layout. Search shown gives row1, search hidden with extra shown
        // gives row1-alt, and both hidden gives an empty id. Search wins when both flags are true.
        __builder.AddAttribute(11, "id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ShowSearchContent ? "row1" : ShowExtraContent ? "row1-alt" : ""));
        __builder.AddAttribute(12, "b-5b7vduvxw8");
         if (ShowSearchContent)
        {
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "id", "search-div");
            __builder.AddAttribute(15, "b-5b7vduvxw8");
__builder.AddContent(16, SearchContent);
            __builder.CloseElement();
        }
        // The content cell is emitted on every render, between the optional search and extra
        // cells, so ChildContent keeps its place whichever flags are set.
        __builder.OpenElement(17, "div");
        __builder.AddAttribute(18, "id", "content-div");
        __builder.AddAttribute(19, "b-5b7vduvxw8");
__builder.AddContent(20, ChildContent);
        __builder.CloseElement();
        if (ShowExtraContent)
        {
            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "id", "extrac-content-div");
            __builder.AddAttribute(23, "b-5b7vduvxw8");
__builder.AddContent(24, ExtraContent);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
            }
        }
    }
