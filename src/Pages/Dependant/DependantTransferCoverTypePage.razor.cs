/*
 * Renders the dependant transfer cover step at its route. It is a flow page holding two fields: an
 * optional cover type dropdown and a cover start date picker, both bound to the view model's
 * TransferCoverDetails. Each field reads its value from the view model on render and writes edits
 * straight back through a callback, so the view model holds all entered state. Pressing next hands
 * control to the view model's NextCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Dependant;

[Route("/dependant/TransferCoverType")]
public class DependantTransferCoverTypePage
    : ViewModelComponent<DependantTransferCoverTypeViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Sequence numbers are fixed per call site so Blazor's diff can match frames between
        // renders; keep them unique and in order when adding fields.
        __builder.OpenComponent<BaseFlowPage>(0);
        __builder.AddAttribute(1, "ViewModel", (Core.ViewModels.BaseViewModel)ViewModel);
        __builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
        __builder.AddAttribute(3, "ShowSignInHelpMessage", false);
        __builder.AddAttribute(4, "AddTopMargin", true);
        __builder.AddAttribute(5, "AddBottomMargin", true);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextField>(7);
            content.AddAttribute(8, "Label", Core.Resources.CoverTypeOptional);
            content.AddAttribute(9, "SelectableItems", SelectableItems);
            content.AddAttribute(10, "EntryIconType", Core.Models.EntryIconType.Dropdown);
            content.AddAttribute(11, "IncludeBlankSelectableItem", true);
            content.AddAttribute(12, "Value", ViewModel.TransferCoverDetails.CoverType);
            // The callback is created with this as receiver, so after it sets CoverType the page
            // re-renders and the dropdown shows the stored value.
            content.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.TransferCoverDetails.CoverType = value));
            content.CloseComponent();
            content.AddMarkupContent(14, "\n\n    ");
            content.OpenComponent<TextField>(15);
            content.AddAttribute(16, "Label", Core.Resources.CoverStartDate);
            content.AddAttribute(17, "EntryIconType", Core.Models.EntryIconType.DatePicker);
            // Recomputed on every render as midnight of the current UTC day. In a zone ahead of
            // UTC, for example UTC+10 at 08:00, the earliest pickable date is still the previous
            // local day.
            content.AddAttribute(18, "MinDate", (DateTime?)DateTime.UtcNow.Date);
            content.AddAttribute(19, "ErrorText", ViewModel.CoverStartDateErrorMessage);
            content.AddAttribute(20, "DateValue", ViewModel.TransferCoverDetails.CoverStartDate);
            content.AddAttribute(21, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this,
                value => ViewModel.TransferCoverDetails.CoverStartDate = value));
            content.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Builds a fresh list on each read, one SelectableItem per cover type name, so two names give
    /// two items; yields null instead of a list when ViewModel or CoverTypes is null.
    /// </summary>
    private List<ISelectableItem> SelectableItems =>
        ViewModel?.CoverTypes
        ?.Select(i => new SelectableItem { Name = i })
        ?.ToList<ISelectableItem>();

    private async Task Next()
    {
        await ViewModel.NextCommand.ExecuteAsync(null);
    }
}
