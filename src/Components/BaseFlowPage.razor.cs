/*
 * Declares the parameters of a page frame that wraps caller content: layout flags, button texts
 * and callbacks, help and declaration text, and an acceptance flag with its change callback. The
 * click handlers forward to the caller's delegates and do nothing when none is set. The back
 * handler instead calls a browser script function named goBack through JS interop.
 */
namespace MobileHealthFund.Web.Components;

using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using Resources = Fusion.MobileHealthFund.Core.Resources;

public partial class BaseFlowPage
{
    [Parameter]
    public BaseViewModel? ViewModel { get; set; }

    [Parameter]
    public Func<Task>? NextCommand { get; set; }

    [Parameter]
    public bool UseSecondaryStyleForLeftButton { get; set; } = false;

    [Parameter]
    public bool HideNextButton{ get; set; } = false;

    [Parameter]
    public bool HiddenStepBar { get; set; } = false;

    [Parameter]
    public bool DisablePadding { get; set; } = false;

    [Parameter]
    public bool AddContainerGap { get; set; } = false;

    [Parameter]
    public bool AddTopMargin { get; set; } = false;

    [Parameter]
    public bool AddBottomMargin { get; set; } = false;

    [Parameter]
    public Func<Task>? LeftBtnFunction { get; set; }

    [Parameter]
    public string? LeftBtnText { get; set; }

    [Parameter]
    public string? OverrideTitle { get; set; }

    [Parameter]
    public bool ShowHelpMessageAboveBtn { get; set; } = false;

    [Parameter]
    public bool ForceShowBackButton { get; set; } = false;

    [Parameter]
    public string? DeclareText { get; set; } = null;

    [Parameter]
    public string? HasAcceptedErrorMessage { get; set; }

    [Parameter]
    public bool HasAccepted { get; set; }
    [Parameter]
    public EventCallback<bool> IsCheckedChanged { get; set; }

    [Parameter, EditorRequired]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? HelpMessage { get; set; } = null;

    [Parameter]
    public bool ShowSignInHelpMessage { get; set; } = true;

    [Inject] private IJSRuntime JS { get; set; } = default!;

    /// <summary>
    /// Set from a new GUID when each component instance is created, so every instance gets a
    /// distinct string.
    /// </summary>
    public string UniqueId = Guid.NewGuid().ToString();

    private SubmitModel _model = new SubmitModel();
    /// <summary>
    /// Has no members, so the field above holds an instance that carries no data.
    /// </summary>
    private class SubmitModel { }

    private async Task NextClicked()
    {
        // A null NextCommand makes the click a no-op rather than a null reference failure.
        if (NextCommand != null)
        {
            await NextCommand.Invoke();
        }
    }

    private async Task BackClicked()
    {
        // The script function is looked up by name at call time, so if the page defines no goBack
        // the awaited call throws a JSException.
        await JS.InvokeVoidAsync("goBack");
    }

    private async Task LeftBtnClicked()
    {
        if (LeftBtnFunction != null)
        {
            await LeftBtnFunction.Invoke();
        }
    }
}
