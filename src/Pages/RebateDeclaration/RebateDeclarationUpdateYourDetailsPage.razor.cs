/*
 * Renders a routed form page for editing a member's name, date of birth, gender, phone number and
 * home and postal addresses, all held on a view model inside a shared BaseContentPage shell.
 * BuildRenderTree gives the shell the view model, the Update method and BuildDetails as its child
 * content. BuildDetails reads each value from the view model into a TextField or CheckBoxItem and
 * attaches a change callback that writes the edited value straight back to the same property, so
 * the view model holds all of the form state between renders. The same-as-home flag decides
 * whether the postal fields are emitted, so ticking the checkbox changes what the next render
 * produces. Saving goes through Update, which runs the view model's UpdateCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    /// <summary>
    /// Routable page; the path is fixed here, so links or navigation to this page must use this
    /// exact route.
    /// </summary>
    [Route("/rebatedeclaration/updateyourdetails")]
    public class RebateDeclarationUpdateYourDetailsPage : ViewModelComponent<RebateDeclarationUpdateYourDetailsViewModel>
    {
        /// <summary>
        /// Turns each state code string into a SelectableItem whose Name is the code, for the two
        /// state dropdowns. The property is null when ViewModel or StateCodes is null. It builds a
        /// new list on every read, so a render that shows the postal fields builds it twice.
        /// </summary>
        private List<ISelectableItem> SelectableStateCodes => ViewModel?.StateCodes?.Select(i => (ISelectableItem)new SelectableItem
                                                              {
                                                                  Name = i
                                                              })
                                                              .ToList();

        /// <summary>
        /// Builds only the outer shell; the fields come from BuildDetails, which runs when
        /// BaseContentPage renders its ChildContent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            // The method group is converted to a Func<Task>, so the shell can await the update
            // command when it calls this.
            builder.AddAttribute(2, "UpdateFunction", (Func<Task>)Update);
            // BuildDetails is passed as a RenderFragment and receives the builder for the shell's
            // content region. Its sequence numbers therefore start a new run at 4, separate from
            // the 0–3 used here.
            builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildDetails);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers in this method are tied to their call sites and let the renderer match
        /// frames between renders. A new field needs its own unused number, and the numbers must
        /// not be computed at runtime.
        /// </summary>
        private void BuildDetails(RenderTreeBuilder builder)
        {
            // With no Details object nothing is rendered inside the shell, so none of the fields
            // below appear.
            if (ViewModel.Details == null)
            {
                return;
            }

            // "field-collapse-container" groups two fields that the stylesheet can place side by
            // side. The same class is used for date of birth and gender and for state and
            // postcode.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "field-collapse-container");

            builder.OpenComponent<TextField>(6);
            builder.AddAttribute(7, "Label", "First name");
            builder.AddAttribute(8, "ErrorText", ViewModel.Details.GivenNameErrorText);
            builder.AddAttribute(9, "Value", ViewModel.Details.GivenName);
            // Each ValueChanged callback is created with this component as receiver, so the
            // framework dispatches the event through this component. The lambda assigns the new
            // text directly to the view model; no validation runs here.
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Details.GivenName = value));
            builder.CloseComponent();
            // Adds literal whitespace text between sibling fields in the rendered markup.
            builder.AddMarkupContent(11, "\n            ");

            builder.OpenComponent<TextField>(12);
            builder.AddAttribute(13, "Label", "Last name");
            builder.AddAttribute(14, "ErrorText", ViewModel.Details.SurnameErrorText);
            builder.AddAttribute(15, "Value", ViewModel.Details.Surname);
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Details.Surname = value));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "field-collapse-container");

            builder.OpenComponent<TextField>(19);
            builder.AddAttribute(20, "Label", Resources.DateOfBirth);
            builder.AddAttribute(21, "ErrorText", ViewModel.Details.DateOfBirthErrorText);
            builder.AddAttribute(22, "EntryIconType", EntryIconType.Calendar);
            // The date field binds through DateValue and DateValueChanged with a nullable DateTime
            // rather than the string Value, so clearing the field stores null.
            builder.AddAttribute(23, "DateValue", ViewModel.Details.DateOfBirth);
            builder.AddAttribute(24, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => ViewModel.Details.DateOfBirth = value));
            builder.CloseComponent();
            builder.AddMarkupContent(25, "\n            ");

            builder.OpenComponent<TextField>(26);
            builder.AddAttribute(27, "Label", "Gender");
            builder.AddAttribute(28, "ErrorText", ViewModel.Details.GenderErrorText);
            // The gender field gets the Gender enum type for its choices, but the selected value
            // is still read and written as a string on Details.Gender.
            builder.AddAttribute(29, "EnumType", typeof(Gender));
            builder.AddAttribute(30, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(31, "Value", ViewModel.Details.Gender);
            builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Details.Gender = value));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<TextField>(33);
            builder.AddAttribute(34, "Label", Resources.PhoneNumber);
            // The phone number's error text sits on the view model itself, while its value sits on
            // the PhoneNumber object.
            builder.AddAttribute(35, "ErrorText", ViewModel.PhoneNumberErrorText);
            builder.AddAttribute(36, "Value", ViewModel.PhoneNumber.Number);
            builder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PhoneNumber.Number = value));
            builder.CloseComponent();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "address-container");

            builder.OpenElement(40, "h3");
            builder.AddAttribute(41, "class", "font-body-medium");
            builder.AddContent(42, Resources.ResidentialAddress);
            builder.CloseElement();
            builder.AddMarkupContent(43, "\n            ");

            builder.OpenComponent<TextField>(44);
            builder.AddAttribute(45, "Label", Resources.AddressLine1);
            builder.AddAttribute(46, "ErrorText", ViewModel.HomeLine1ErrorMessage);
            builder.AddAttribute(47, "Value", ViewModel.HomeAddress.Line1);
            builder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.HomeAddress.Line1 = value));
            builder.CloseComponent();
            builder.AddMarkupContent(49, "\n            ");

            builder.OpenComponent<TextField>(50);
            builder.AddAttribute(51, "Label", Resources.AddressLine2);
            builder.AddAttribute(52, "Value", ViewModel.HomeAddress.Line2);
            builder.AddAttribute(53, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.HomeAddress.Line2 = value));
            builder.CloseComponent();
            builder.AddMarkupContent(54, "\n            ");

            builder.OpenComponent<TextField>(55);
            builder.AddAttribute(56, "Label", Resources.AddressSuburb);
            builder.AddAttribute(57, "ErrorText", ViewModel.HomeSuburbErrorMessage);
            builder.AddAttribute(58, "Value", ViewModel.HomeAddress.Suburb);
            builder.AddAttribute(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.HomeAddress.Suburb = value));
            builder.CloseComponent();
            builder.AddMarkupContent(60, "\n            ");

            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "field-collapse-container");

            builder.OpenComponent<TextField>(63);
            builder.AddAttribute(64, "Label", Resources.AddressState);
            // A blank entry is offered first but disabled. A field with no state code shows blank,
            // and once the user picks a state they cannot pick blank again.
            builder.AddAttribute(65, "IncludeBlankSelectableItem", true);
            builder.AddAttribute(66, "DisableBlankSelectableItem", true);
            // Both state dropdowns read SelectableStateCodes, so they offer the same list of
            // codes.
            builder.AddAttribute(67, "SelectableItems", SelectableStateCodes);
            builder.AddAttribute(68, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(69, "ErrorText", ViewModel.HomeStateErrorMessage);
            builder.AddAttribute(70, "Value", ViewModel.HomeAddress.StateCode);
            builder.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.HomeAddress.StateCode = value));
            builder.CloseComponent();
            builder.AddMarkupContent(72, "\n                ");

            builder.OpenComponent<TextField>(73);
            builder.AddAttribute(74, "Label", Resources.AddressPostcode);
            builder.AddAttribute(75, "ErrorText", ViewModel.HomePostcodeErrorMessage);
            builder.AddAttribute(76, "Value", ViewModel.HomeAddress.Postcode);
            builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.HomeAddress.Postcode = value));
            builder.CloseComponent();

            // The first CloseElement ends the state/postcode row and the second ends the
            // residential address container, in the reverse order of opening.
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "address-container");

            builder.OpenElement(80, "h3");
            builder.AddAttribute(81, "class", "font-body-medium");
            builder.AddContent(82, Resources.PostalAddress);
            builder.CloseElement();
            builder.AddMarkupContent(83, "\n            ");

            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "checkbox-container");

            builder.OpenComponent<CheckBoxItem>(86);
            // The checkbox reflects PostalAddressAsHomeAddress, and its callback only sets that
            // flag. The change then shows or hides the postal fields on the next render.
            builder.AddAttribute(87, "IsChecked", ViewModel.PostalAddressAsHomeAddress);
            builder.AddAttribute(88, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.PostalAddressAsHomeAddress = value));
            // The label is a nested RenderFragment with its own builder, which is why its sequence
            // numbers 90–92 sit inside the checkbox's range.
            builder.AddAttribute(89, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(90, "span");
                content.AddAttribute(91, "class", "font-subheadline");
                content.AddContent(92, Resources.SameAsHomeAddress);
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            // The postal fields render only when the flag is false. Ticking the box hides them but
            // does not clear PostalAddress, so values typed earlier stay on the view model.
            if (!ViewModel.PostalAddressAsHomeAddress)
            {
                builder.OpenComponent<TextField>(93);
                builder.AddAttribute(94, "Label", Resources.AddressLine1);
                builder.AddAttribute(95, "ErrorText", ViewModel.PostalLine1ErrorMessage);
                builder.AddAttribute(96, "Value", ViewModel.PostalAddress.Line1);
                builder.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PostalAddress.Line1 = value));
                builder.CloseComponent();
                builder.AddMarkupContent(98, "\n                ");

                builder.OpenComponent<TextField>(99);
                builder.AddAttribute(100, "Label", Resources.AddressLine2);
                builder.AddAttribute(101, "Value", ViewModel.PostalAddress.Line2);
                builder.AddAttribute(102, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PostalAddress.Line2 = value));
                builder.CloseComponent();
                builder.AddMarkupContent(103, "\n                ");

                builder.OpenComponent<TextField>(104);
                builder.AddAttribute(105, "Label", Resources.AddressSuburb);
                builder.AddAttribute(106, "ErrorText", ViewModel.PostalSuburbErrorMessage);
                builder.AddAttribute(107, "Value", ViewModel.PostalAddress.Suburb);
                builder.AddAttribute(108, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PostalAddress.Suburb = value));
                builder.CloseComponent();
                builder.AddMarkupContent(109, "\n                ");

                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "field-collapse-container");

                builder.OpenComponent<TextField>(112);
                // Mirrors the residential state dropdown but binds PostalAddress.StateCode and the
                // postal error message.
                builder.AddAttribute(113, "Label", Resources.AddressState);
                builder.AddAttribute(114, "IncludeBlankSelectableItem", true);
                builder.AddAttribute(115, "DisableBlankSelectableItem", true);
                builder.AddAttribute(116, "SelectableItems", SelectableStateCodes);
                builder.AddAttribute(117, "EntryIconType", EntryIconType.Dropdown);
                builder.AddAttribute(118, "ErrorText", ViewModel.PostalStateErrorMessage);
                builder.AddAttribute(119, "Value", ViewModel.PostalAddress.StateCode);
                builder.AddAttribute(120, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PostalAddress.StateCode = value));
                builder.CloseComponent();
                builder.AddMarkupContent(121, "\n                    ");

                builder.OpenComponent<TextField>(122);
                builder.AddAttribute(123, "Label", Resources.AddressPostcode);
                builder.AddAttribute(124, "ErrorText", ViewModel.PostalPostcodeErrorMessage);
                builder.AddAttribute(125, "Value", ViewModel.PostalAddress.Postcode);
                builder.AddAttribute(126, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PostalAddress.Postcode = value));
                builder.CloseComponent();

                // Closes the postal state/postcode row. The postal address container stays open,
                // so its heading and checkbox render even when the fields are hidden.
                builder.CloseElement();
            }

            // Closes the postal address container opened before the heading, after the conditional
            // block, so the markup nesting is the same whichever branch ran.
            builder.CloseElement();
        }

        /// <summary>
        /// Passed to BaseContentPage as UpdateFunction. The shell decides when this runs; this page
        /// never calls it itself.
        /// </summary>
        private async Task Update()
        {
            // Runs the view model's UpdateCommand with a null parameter and awaits it, so the
            // returned task completes only when the command has finished.
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }
    }
}
