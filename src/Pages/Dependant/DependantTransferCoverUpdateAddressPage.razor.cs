/*
 * Renders the screen for updating a dependant's transfer address. A content page holds five text
 * fields for two street lines, suburb, state and postcode, each bound to a property of the view
 * model's Address and showing that property's own error message. Edits go straight into Address
 * through change callbacks, so the page keeps no local copy. The state field is a dropdown fed
 * from the view model's StateCodes, and the page's update button runs the view model's
 * UpdateCommand.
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

[Route("/dependant/TransferCoverUpdateAddress")]
public class DependantTransferCoverUpdateAddressPage
    : ViewModelComponent<DependantTransferCoverUpdateAddressViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // BaseContentPage gets button text and an UpdateFunction rather than the NextCommand the
        // flow step passes, so this page ends in an update action.
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", (Core.ViewModels.BaseViewModel)ViewModel);
        __builder.AddAttribute(2, "NextBtnText", Core.Resources.Update);
        __builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Update));
        __builder.AddAttribute(4, "AddTopMargin", true);
        __builder.AddAttribute(5, "AddBottomMargin", true);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextField>(7);
            content.AddAttribute(8, "Label", Core.Resources.StreetAddressLine1);
            // Error text is read from the view model at each render, so any message the view model
            // sets shows on the next render.
            content.AddAttribute(9, "ErrorText", ViewModel.Line1ErrorMessage);
            content.AddAttribute(10, "Value", ViewModel.Address.Line1);
            content.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.Address.Line1 = value));
            content.CloseComponent();
            content.AddMarkupContent(12, "\n\n    ");

            content.OpenComponent<TextField>(13);
            content.AddAttribute(14, "Label", Core.Resources.StreetAddressLine2);
            content.AddAttribute(15, "ErrorText", ViewModel.Line2ErrorMessage);
            content.AddAttribute(16, "Value", ViewModel.Address.Line2);
            content.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.Address.Line2 = value));
            content.CloseComponent();
            content.AddMarkupContent(18, "\n\n    ");

            content.OpenComponent<TextField>(19);
            content.AddAttribute(20, "Label", Core.Resources.CityOrSuburb);
            content.AddAttribute(21, "ErrorText", ViewModel.SuburbErrorMessage);
            content.AddAttribute(22, "Value", ViewModel.Address.Suburb);
            content.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.Address.Suburb = value));
            content.CloseComponent();
            content.AddMarkupContent(24, "\n\n    ");

            content.OpenComponent<TextField>(25);
            content.AddAttribute(26, "Label", Core.Resources.AddressState);
            // Unlike the cover type dropdowns, no blank item flag is passed here, so TextField's
            // default for that parameter applies.
            content.AddAttribute(27, "SelectableItems", SelectableItems);
            content.AddAttribute(28, "EntryIconType", Core.Models.EntryIconType.Dropdown);
            content.AddAttribute(29, "ErrorText", ViewModel.StateErrorMessage);
            // Value and ValueChanged carry plain strings, the same codes used as item names in
            // SelectableItems.
            content.AddAttribute(30, "Value", ViewModel.Address.StateCode);
            content.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.Address.StateCode = value));
            content.CloseComponent();
            content.AddMarkupContent(32, "\n\n    ");

            content.OpenComponent<TextField>(33);
            content.AddAttribute(34, "Label", Core.Resources.AddressPostcode);
            content.AddAttribute(35, "ErrorText", ViewModel.PostcodeErrorMessage);
            content.AddAttribute(36, "Value", ViewModel.Address.Postcode);
            content.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.Address.Postcode = value));
            content.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Maps each state code to an item named by it. A new list is built on every read, and the
    /// result is null when ViewModel or StateCodes is null.
    /// </summary>
    private List<ISelectableItem> SelectableItems =>
        ViewModel?.StateCodes
        ?.Select(i => new SelectableItem { Name = i })
        ?.ToList<ISelectableItem>();

    /// <summary>
    /// Passes null as the command parameter and awaits it, so BaseContentPage sees the task finish
    /// only when the update command does.
    /// </summary>
    private async Task Update()
    {
        await ViewModel.UpdateCommand.ExecuteAsync(null);
    }
}
