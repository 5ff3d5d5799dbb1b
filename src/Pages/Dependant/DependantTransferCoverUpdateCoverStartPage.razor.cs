/*
 * Renders a single-field screen for changing a dependant's transfer cover start date. The picker
 * is bound to the view model's CoverStart and shows CoverStartDateErrorMessage, and the page's
 * update button awaits the view model's UpdateCommand.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Dependant;

[Route("/dependant/TransferCoverUpdateCoverStart")]
public class DependantTransferCoverUpdateCoverStartPage : ViewModelComponent<DependantTransferCoverUpdateCoverStartViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", (Core.ViewModels.BaseViewModel)ViewModel);
        __builder.AddAttribute(2, "NextBtnText", Core.Resources.Update);
        __builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Update));
        __builder.AddAttribute(4, "AddTopMargin", true);
        __builder.AddAttribute(5, "AddBottomMargin", true);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextField>(7);
            content.AddAttribute(8, "Label", Core.Resources.CoverStartDate);
            content.AddAttribute(9, "EntryIconType", Core.Models.EntryIconType.DatePicker);
            // Today's UTC date, taken again on each render, is passed as the lowest pickable date;
            // a null picked value passes straight through to CoverStart via the nullable callback.
            content.AddAttribute(10, "MinDate", (DateTime?)System.DateTime.UtcNow.Date);
            content.AddAttribute(11, "ErrorText", ViewModel.CoverStartDateErrorMessage);
            content.AddAttribute(12, "DateValue", ViewModel.CoverStart);
            content.AddAttribute(13, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this,
                value => ViewModel.CoverStart = value));
            content.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Awaits UpdateCommand with a null parameter; CoverStart already holds the picked date because
    /// the callback writes it on each change.
    /// </summary>
    private async Task Update()
    {
        await ViewModel.UpdateCommand.ExecuteAsync(null);
    }
}
