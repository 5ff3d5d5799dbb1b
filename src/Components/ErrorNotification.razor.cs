/*
 * Shows an error message rendered from Markdown, with a pill-style retry button when a Retry
 * delegate is given, and asks the page to scroll to the message after rendering. The wrapper div's
 * id comes from a per-instance Guid, which is also passed to the ScrollToId JavaScript function.
 */
using Fusion.MobileHealthFund.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Components;
public class ErrorNotification : ComponentBase
{
    [Inject] public AssetHelper AssetHelper { get; set; }
    [Parameter] public string Message { get; set; }
    [Parameter] public Func<Task> Retry { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", _id);
        builder.AddAttribute(2, "class", "font-subheadline center-text");

        builder.OpenComponent<MarkdownLabel>(3);
        builder.AddAttribute(4, "Markdown", Message);
        builder.AddAttribute(5, "IsSubhead", true);
        builder.CloseComponent();

        if (Retry != null)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "retry-button-container");
            // The retry icon is drawn 15 by 15 and handed to Button as its left icon, while Retry
            // itself becomes the button's Function.
            var retryIcon = AssetHelper.GetSvgImg("button_icon_retry", null, null, 15, 15);
            builder.OpenComponent<Button>(8);
            builder.AddAttribute(9, "Title", Resources.Retry);
            builder.AddAttribute(10, "IconLeft", retryIcon);
            builder.AddAttribute(11, "Style", ButtonStyle.Pill);
            builder.AddAttribute(12, "WidthAuto", true);
            builder.AddAttribute(13, "Function", Retry);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Runs after every render, not only the first, since firstRender is not checked, so each
    /// re-render scrolls again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        Console.WriteLine("OnAfterRenderAsync message");
        await JS.InvokeVoidAsync("ScrollToId", _id.ToString());
    }

    [Inject]
    private IJSRuntime JS { get; set; }

    private Guid _id = Guid.NewGuid();
}
