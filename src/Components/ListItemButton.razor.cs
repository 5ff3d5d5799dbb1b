using MobileHealthFund.Web.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MvvmCross.Commands;

namespace MobileHealthFund.Web.Components;

/// <summary>
/// Renders a button item formatted to be used with <see cref="List"/>
/// </summary>
public class ListItemButton : ComponentBase
{
    /// <summary>
    /// Label of the button
    /// </summary>
    [Parameter]
    public string? Label { get; set; }

    /// <summary>
    /// MVVMCross command
    /// </summary>
    [Parameter]
    public IMvxAsyncCommand? Command { get; set; }

    /// <summary>
    /// Custom function run when the button is clicked, before the command
    /// </summary>
    [Parameter]
    public Func<Task>? Function { get; set; }

    /// <summary>
    /// The parameter used in MVVM command
    /// </summary>
    [Parameter]
    public object? Parameter { get; set; }

    /// <summary>
    /// The image asset path
    /// </summary>
    [Parameter]
    public string? Icon { get; set; }

    [Inject]
    public AssetHelper AssetHelper { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "font-body-medium | u-focus-keyboard--button");
        // Using this component as the callback receiver makes it re-render after Execute finishes.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Execute));

        // Icon is passed as the SvgImage id. No image is rendered when it is null or whitespace.
        if (!string.IsNullOrWhiteSpace(Icon))
        {
            builder.OpenComponent<SvgImage>(4);
            builder.AddAttribute(5, "Id", Icon);
            builder.AddAttribute(6, "Alt", "");
            builder.AddAttribute(7, "Width", (int?)26);
            builder.AddAttribute(8, "Height", (int?)26);
            builder.CloseComponent();
        }

        builder.OpenElement(9, "span");
        builder.AddContent(10, Label);
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Callback logic
    /// </summary>
    private async Task Execute()
    {
        // Both hooks are optional and may both be set. Function is awaited first, so the command
        // runs after it. If Function throws, the command does not run. With neither set, a click
        // does nothing.
        if (Function != null)
            await Function();
        if (Command is not null)
            await Command.ExecuteAsync(Parameter);
    }
}
