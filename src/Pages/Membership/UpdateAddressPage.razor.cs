/*
 * Renders the address update form. Two address lines, suburb, state, postcode and an
 * effective-from date are each bound both ways to ViewModel.Address, and each field shows the view
 * model's matching error message where one is given. An optional button runs the view model's
 * set-as-home command. The state appears either as a dropdown of the view model's state codes or
 * as a read-only label with a markdown note, chosen by CanUpdateState. The shared content page's
 * update action runs UpdateCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;
using CoreResources = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Web.Pages.Membership;

[Route("/Membership/updateaddress")]
public class UpdateAddressPage : ViewModelComponent<UpdateAddressViewModel>
{
    /// <summary>
    /// Wraps each state code string in a SelectableItem named after it, for the state dropdown. The
    /// list is rebuilt on every read and is null when the view model or its StateCodes is null.
    /// </summary>
    private List<ISelectableItem> SelectableItems => ViewModel?.StateCodes?.Select(i => new SelectableItem { Name = i })
                                                             .ToList<ISelectableItem>();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        // The content page's update action awaits UpdateCommand, so the page sees the work finish.
        __builder.AddAttribute(2, "UpdateFunction", new Func<Task>(async () =>
        {
            await this.ViewModel.UpdateCommand.ExecuteAsync();
        }));
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)(builder =>
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "content-card__content-container-margin-top content-card__content-container-margin-bottom");

            // The shortcut button is emitted only when ShowSetAsHome is true. Its sequence numbers
            // 6 to 11 stay fixed in source, so Blazor's diff can match the following fields
            // whether or not the button is present.
            if (this.ViewModel.ShowSetAsHome)
            {
                SvgImg svgImg = AssetHelper.GetSvgImg("ui_link_arrow", height: 24, width: 24);
                builder.OpenComponent<Button>(6);
                builder.AddAttribute(7, "IconLeft", (IImage)svgImg);
                builder.AddAttribute(8, "title", CoreResources.MakeTheSameAsHomeAddress);
                builder.AddAttribute(9, "Command", ViewModel.SetAsHomeCommand);
                builder.AddAttribute(10, "style", ButtonStyle.Arrow);
                builder.AddAttribute(11, "IconClass", "icon-input");
                builder.CloseComponent();
            }

            builder.OpenComponent<TextField>(12);
            builder.AddAttribute(13, "Label", CoreResources.AddressLine1);
            builder.AddAttribute(14, "ErrorText", ViewModel.Line1ErrorMessage);
            builder.AddAttribute(15, "Value", ViewModel.Address.Line1);
            // Each ValueChanged callback writes the new text straight into the matching
            // ViewModel.Address property, with this component as the callback receiver.
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.Address.Line1 = value; }));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(17);
            builder.AddAttribute(18, "Label", CoreResources.AddressLine2);
            builder.AddAttribute(19, "Value", ViewModel.Address.Line2);
            builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.Address.Line2 = value; }));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(21);
            builder.AddAttribute(22, "Label", CoreResources.AddressSuburb);
            builder.AddAttribute(23, "ErrorText", ViewModel.SuburbErrorMessage);
            builder.AddAttribute(24, "Value", ViewModel.Address.Suburb);
            builder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.Address.Suburb = value; }));
            builder.CloseComponent();

            // The dropdown and read-only branches use separate sequence ranges (26 to 32 and 33 to
            // 39). Because of this, switching CanUpdateState makes the diff replace the state
            // content rather than patch one branch into the other.
            if (ViewModel.CanUpdateState)
            {
                builder.OpenComponent<TextField>(26);
                builder.AddAttribute(27, "Label", CoreResources.AddressState);
                builder.AddAttribute(28, "SelectableItems", SelectableItems);
                builder.AddAttribute(29, "EntryIconType", EntryIconType.DropDown);
                builder.AddAttribute(30, "ErrorText", ViewModel.StateErrorMessage);
                builder.AddAttribute(31, "Value", ViewModel.Address.StateCode);
                builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.Address.StateCode = value; }));
                builder.CloseComponent();
            }
            else
            {
                // When the state cannot be changed, it is only displayed, and a markdown note
                // tells the user how to change it instead. No callback writes StateCode in this
                // branch.
                builder.OpenComponent<CustomLabel>(33);
                builder.AddAttribute(34, "Label", CoreResources.AddressState);
                builder.AddAttribute(35, "Value", ViewModel.Address.StateCode);
                builder.CloseComponent();

                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "font-subheadline-muted no-update-address-label");
                builder.OpenComponent<MarkdownLabel>(38);
                builder.AddAttribute(39, "Markdown", CoreResources.IfYoureUpdatingYourStatePleaseContactUs);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenComponent<TextField>(40);
            builder.AddAttribute(41, "Label", CoreResources.AddressPostcode);
            builder.AddAttribute(42, "ErrorText", ViewModel.PostcodeErrorMessage);
            builder.AddAttribute(43, "Value", ViewModel.Address.Postcode);
            builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.Address.Postcode = value; }));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(45);
            builder.AddAttribute(46, "Label", CoreResources.AddressEffectiveFrom);
            builder.AddAttribute(47, "EntryIconType", EntryIconType.DatePicker);
            // The earliest pickable date is today's date in UTC, worked out again on each render.
            builder.AddAttribute(48, "MinDate", (DateTime?)DateTime.UtcNow.Date);
            // The date picker binds through DateValue and DateValueChanged with a nullable
            // DateTime, so null means no effective date has been chosen.
            builder.AddAttribute(49, "DateValue", ViewModel.Address.EffectiveDate);
            builder.AddAttribute(50, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => { ViewModel.Address.EffectiveDate = value; }));
            builder.CloseComponent();

            builder.CloseElement();
        }));
        __builder.CloseComponent();
    }
}
