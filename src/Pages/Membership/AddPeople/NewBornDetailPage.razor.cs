/*
 * Renders a data-entry form for adding a newborn to a membership and routes its input into the
 * injected NewBornDetailViewModel. BuildRenderTree wraps the form in a BaseFlowPage, whose next
 * action runs the view model's NextCommand through Next. Each field reads its value and error text
 * from the view model and writes edits straight back to ViewModel.NewPerson. When a typed date of
 * birth is past the view model's newborn month limit, DOBValueChanged asks for confirmation in a
 * modal and, if the user confirms, runs AddAsDependentCommand instead.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using Strings = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople
{
    [Route("/membership/addpeople/newborndetail")]
    [Layout(typeof(Shared.MenuLayout))]
    public class NewBornDetailPage : ViewModelComponent<NewBornDetailViewModel>
    {
        /// <summary>
        /// Added as a bare attribute on every element this page emits, so CSS rules scoped with the
        /// same attribute apply to them.
        /// </summary>
        private const string ScopeId = "b-jgbxtzz8xv";

        [Inject] IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Resolved on each access from the shared user-dialog services rather than stored, so the
        /// page always uses the current modal service.
        /// </summary>
        private IModalService ModalService =>
                Services.UserDialogs.ModalService;

        /// <summary>
        /// Blazor compares these sequence numbers between renders to match nodes, so each call must
        /// keep a fixed number; new attributes need unused numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            // The flow page's next action calls Next, which forwards to the view model's
            // NextCommand.
            builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            builder.AddAttribute(4, "ForceShowBackButton", true);
            builder.AddAttribute(5, "HiddenStepBar", true);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildContent);
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            // Taken once per render, so every ValueChanged lambda below writes to the NewPerson
            // instance that existed when this render ran.
            var person = ViewModel.NewPerson;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content-container");
            builder.AddAttribute(2, ScopeId);

            // Both dropdowns add a blank entry that cannot be chosen, so an unset value shows as
            // blank but a user cannot pick blank again.
            builder.OpenComponent<TextField>(10);
            builder.AddAttribute(11, "Label", Strings.Relationship);
            builder.AddAttribute(12, "SelectableItems", person.SelectableRelationships);
            builder.AddAttribute(13, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(14, "IncludeBlankSelectableItem", true);
            builder.AddAttribute(15, "DisableBlankSelectableItem", true);
            builder.AddAttribute(16, "ErrorText", ViewModel.RelationShipErrorMessage);
            builder.AddAttribute(17, "Value", person.RelationshipTypeText);
            builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => person.RelationshipTypeText = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(20);
            builder.AddAttribute(21, "Label", Strings.Gender);
            // Passes the Gender enum type rather than a list of items, unlike the relationship and
            // title fields.
            builder.AddAttribute(22, "EnumType", typeof(Gender));
            builder.AddAttribute(23, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(24, "ErrorText", ViewModel.GenderErrorMessage);
            builder.AddAttribute(25, "Value", person.GenderText);
            builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => person.GenderText = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(30);
            builder.AddAttribute(31, "Label", Strings.Title);
            builder.AddAttribute(32, "ErrorText", ViewModel.TitleErrorMessage);
            builder.AddAttribute(33, "SelectableItems", person.SelectableTitles);
            builder.AddAttribute(34, "IncludeBlankSelectableItem", true);
            builder.AddAttribute(35, "DisableBlankSelectableItem", true);
            builder.AddAttribute(36, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(37, "Value", person.TitleText);
            builder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => person.TitleText = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(40);
            builder.AddAttribute(41, "Label", Strings.FirstName);
            builder.AddAttribute(42, "ErrorText", ViewModel.FirstNameErrorMessage);
            builder.AddAttribute(43, "Value", person.GivenName);
            builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => person.GivenName = value));
            builder.CloseComponent();

            // The only field with no error text bound, since the middle name is optional.
            builder.OpenComponent<TextField>(50);
            builder.AddAttribute(51, "Label", Strings.SecondNameOptional);
            builder.AddAttribute(52, "Value", person.MiddleName);
            builder.AddAttribute(53, "ValueChanged", EventCallback.Factory.Create<string>(this, value => person.MiddleName = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(60);
            builder.AddAttribute(61, "Label", Strings.LastName);
            builder.AddAttribute(62, "ErrorText", ViewModel.SureNameErrorMessage);
            builder.AddAttribute(63, "Value", person.Surname);
            builder.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<string>(this, value => person.Surname = value));
            builder.CloseComponent();

            // Binds DateValue and IsError two ways, so the field's own date errors are stored in
            // the view model's HasDOBError. The raw text also goes to DOBValueChanged for the
            // newborn age check.
            builder.OpenComponent<TextField>(70);
            builder.AddAttribute(71, "Label", Strings.DateOfBirth);
            builder.AddAttribute(72, "AdditionalErrorText", ViewModel.DOBErrorMessage);
            builder.AddAttribute(73, "EntryIconType", EntryIconType.Calendar);
            // MaxDate is read again on each render, so the allowed range moves forward as time
            // passes.
            builder.AddAttribute(74, "MaxDate", (DateTime?)DateTime.Now);
            builder.AddAttribute(75, "MinDate", (DateTime?)ViewModel.MinDOB);
            builder.AddAttribute(76, "ValueChanged", EventCallback.Factory.Create<string>(this, DOBValueChanged));
            builder.AddAttribute(77, "StaticInfoText", ViewModel.NewBornMustBeUnder);
            builder.AddAttribute(78, "DateValue", person.BirthDate);
            builder.AddAttribute(79, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => person.BirthDate = value));
            builder.AddAttribute(80, "IsError", ViewModel.HasDOBError);
            builder.AddAttribute(81, "IsErrorChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.HasDOBError = value));
            builder.CloseComponent();

            // Only an upper bound, MaxEffectDate, is set. The info text allows cover to start from
            // the date of birth, so no minimum is passed here.
            builder.OpenComponent<TextField>(90);
            builder.AddAttribute(91, "Label", Strings.CoverageStartDate);
            builder.AddAttribute(92, "AdditionalErrorText", ViewModel.CoverStartDateErrorMessage);
            builder.AddAttribute(93, "EntryIconType", EntryIconType.Calendar);
            builder.AddAttribute(94, "MaxDate", (DateTime?)ViewModel.MaxEffectDate);
            builder.AddAttribute(95, "StaticInfoText", Strings.CoverageForNewbornsMayBeBackdatedFromTheirDateOfBirth);
            builder.AddAttribute(96, "DateValue", person.EffectiveDate);
            builder.AddAttribute(97, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => person.EffectiveDate = value));
            builder.AddAttribute(98, "IsError", ViewModel.HasStartDateError);
            builder.AddAttribute(99, "IsErrorChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.HasStartDateError = value));
            builder.CloseComponent();

            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "font-body");
            builder.AddAttribute(102, ScopeId);
            builder.AddContent(103, Strings.DoYouHaveMedicareDetailsForThisPerson);
            builder.CloseElement();

            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "radio-container");
            builder.AddAttribute(112, ScopeId);
            // Both radios share the name "HaveMedicare", so the browser lets only one be checked.
            // The "No" option is checked whenever person.HaveMedicare is false, so a new person
            // starts on "No" unless the flag is already true.
            builder.OpenElement(113, "input");
            builder.AddAttribute(114, "type", "radio");
            builder.AddAttribute(115, "name", "HaveMedicare");
            builder.AddAttribute(116, "class", "radio-field");
            // The onchange handler sets the flag directly instead of reading the input's value, so
            // the "Value" attribute does not affect the result.
            builder.AddAttribute(117, "id", "0");
            builder.AddAttribute(118, "Value", "No");
            builder.AddAttribute(119, "checked", !person.HaveMedicare);
            builder.AddAttribute(120, "onchange", EventCallback.Factory.Create(this, () => HaveMedicare(false)));
            builder.AddAttribute(121, ScopeId);
            builder.CloseElement();
            builder.OpenElement(122, "label");
            builder.AddAttribute(123, "class", "font-body-medium");
            builder.AddAttribute(124, "for", "0");
            builder.AddAttribute(125, ScopeId);
            builder.AddContent(126, Strings.No);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(130, "div");
            builder.AddAttribute(131, "class", "radio-container");
            builder.AddAttribute(132, ScopeId);
            builder.OpenElement(133, "input");
            builder.AddAttribute(134, "type", "radio");
            builder.AddAttribute(135, "name", "HaveMedicare");
            builder.AddAttribute(136, "class", "radio-field");
            builder.AddAttribute(137, "id", "1");
            builder.AddAttribute(138, "Value", "Yes");
            builder.AddAttribute(139, "checked", person.HaveMedicare);
            builder.AddAttribute(140, "onchange", EventCallback.Factory.Create(this, () => HaveMedicare(true)));
            builder.AddAttribute(141, ScopeId);
            builder.CloseElement();
            builder.OpenElement(142, "label");
            builder.AddAttribute(143, "class", "font-body-medium");
            builder.AddAttribute(144, "for", "1");
            builder.AddAttribute(145, ScopeId);
            builder.AddContent(146, Strings.Yes);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Awaits the command so that BaseFlowPage waits for the view model to finish before it
        /// goes on.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }

        /// <summary>
        /// Public so the radio handlers can call it; it only sets the flag, and any validation is
        /// left to the view model's commands.
        /// </summary>
        public void HaveMedicare(bool value)
        {
            ViewModel.NewPerson.HaveMedicare = value;
        }

        /// <summary>
        /// Text that does not match dd/MM/yyyy exactly is ignored, with no error raised here. The
        /// field's own IsError binding covers bad input.
        /// </summary>
        private async Task DOBValueChanged(string value)
        {
            if (!DateTime.TryParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var DOB))
            {
                return;
            }

            // The age value is multiplied by 12 to match the rule's month count. For example, 1.5
            // becomes 18, which exceeds a 12-month limit and opens the modal. A date within the
            // limit does nothing here.
            var age = DOB.ToAgeDouble() * 12;

            if (age > ViewModel.Rules.MaximumNewbornAgeMonths)
            {
                if (await ShowModalAndConfirmAddDependent())
                {
                    // Assigned before the command runs, so AddAsDependentCommand reads this parsed
                    // date rather than whatever the date field has stored.
                    ViewModel.NewPerson.BirthDate = DOB;
                    await ViewModel.AddAsDependentCommand.ExecuteAsync();
                }
            }
        }

        /// <summary>
        /// Returns true only when the dialog result is Confirmed. Cancelled, and any result that is
        /// neither, both return false, so the caller takes no action.
        /// </summary>
        private async Task<bool> ShowModalAndConfirmAddDependent()
        {
            var parameters = new ModalParameters();
            // The limit is passed to the dialog as a string under the key "Age" for it to display.
            parameters.Add("Age", ViewModel.Rules.MaximumNewbornAgeMonths.ToString());

            // With no close button and background clicks disabled, the user can only leave through
            // the dialog's own buttons.
            var options = new ModalOptions()
            {
                PositionCustomClass = "modal-dialog-position",
                HideCloseButton = true,
                DisableBackgroundCancel = true
            };

            // Awaits the dialog's Result task, so this method stays suspended until the user
            // answers.
            var result = await ModalService.Show<ConfirmAddDependentPage>("", parameters, options).Result;

            if (result.Cancelled)
            {
                return false;
            }
            else if (result.Confirmed)
            {
                return true;
            }

            return false;
        }
    }
}
