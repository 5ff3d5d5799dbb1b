/*
 * Renders the previous-health-fund step of the add-person flow as a BaseFlowPage. Its child
 * content holds two text fields and a markdown notice, all tied to the view model's NewPerson.
 * Each field writes what is typed straight back to NewPerson through its ValueChanged callback, so
 * the view model already holds the current input when the flow page invokes Next. Next passes
 * control to the view model's NextCommand and runs no checks of its own. The error text on the
 * fund-name field is read from the view model on each render.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople;

[Layout(typeof(MenuLayout))]
[Route("/membership/addpeople/previousHealthfunddetails")]
public class PreviousHealthFundDetailsPage
    : ViewModelComponent<PreviousHealthFundDetailsViewModel>
{
    [Inject]
    private IJSRuntime jsRuntime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position so Blazor's diffing can match frames
        // between renders; gaps in the numbering are allowed.
        builder.OpenComponent<BaseFlowPage>(0);
        builder.AddAttribute(1, "ViewModel", ViewModel);
        builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
        builder.AddAttribute(3, "ShowSignInHelpMessage", false);
        builder.AddAttribute(4, "ForceShowBackButton", true);
        builder.AddAttribute(5, "HiddenStepBar", true);
        // ChildContent is a lambda, so ViewModel values are read each time the flow page renders
        // it rather than once here.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(7, "div");
            content.AddAttribute(8, "class", "content-container");

            content.OpenComponent<TextField>(10);
            content.AddAttribute(11, "Label", Resources.PreviousFundName);
            content.AddAttribute(12, "EntryIconType", EntryIconType.PreviousFundName);
            // The fund-name field offers the view model's list of funds as choices and shows
            // whatever error message the view model currently holds for it.
            content.AddAttribute(13, "SelectableItems", ViewModel.NewPerson.SelectableHealthFunds);
            content.AddAttribute(14, "ErrorText", ViewModel.PreviousFundNameErrorMessage);
            content.AddAttribute(15, "Value", ViewModel.NewPerson.PreviousHealthFundText);
            // Writing the value back to NewPerson makes the binding two-way; creating the callback
            // with this as receiver re-renders the page after each change.
            content.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.PreviousHealthFundText = value));
            content.CloseComponent();

            content.OpenComponent<TextField>(18);
            content.AddAttribute(19, "Label", Resources.MemberNumber);
            content.AddAttribute(20, "Value", ViewModel.NewPerson.PreviousHealthFundMemberNumber);
            content.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.PreviousHealthFundMemberNumber = value));
            content.CloseComponent();

            content.OpenElement(23, "div");
            content.AddAttribute(24, "class", "alert-div font-subheadline");
            content.OpenComponent<MarkdownLabel>(26);
            content.AddAttribute(27, "Markdown", Resources.AddPersonPreviousHealthFundTransferForm);
            content.CloseComponent();
            content.CloseElement();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The flow page calls this for its next action; it passes null as the command parameter.
    /// </summary>
    private async Task Next()
    {
        await ViewModel.NextCommand.ExecuteAsync(null);
    }
}
