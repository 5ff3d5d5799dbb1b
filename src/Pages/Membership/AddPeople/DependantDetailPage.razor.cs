/*
 * Renders the form for a new dependant's details inside a shared flow page, whose next action runs
 * the view model's NextCommand. Each field reads its value and error text from the view model and
 * writes edits straight back to ViewModel.NewPerson through event callbacks. BuildRenderTree
 * passes RenderDetails as child content, and RenderDetails calls small helpers for questions,
 * radio options and info alerts. The student, transfer and membership-card sections appear only
 * when flags on the view model are set. Each rendered element carries the ScopeId marker attribute
 * so that scoped CSS selectors match it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Alert = MobileHealthFund.Web.Shared.Alert;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople
{
    [Layout(typeof(MenuLayout))]
    [Route("/membership/addpeople/dependantdetail")]
    public class DependantDetailPage : ViewModelComponent<DependantDetailViewModel>
    {
        /// <summary>
        /// Added as a valueless attribute to every element this class renders, so styles scoped to
        /// this page apply to the hand-built markup. Changing it without changing the matching
        /// stylesheet would leave the elements unstyled.
        /// </summary>
        const string ScopeId = "b-j00cwbmibm";

        #region Properties

        [Inject] IJSRuntime jsRuntime { get; set; }

        #endregion

        #region Rendering

        /// <summary>
        /// Sequence numbers are fixed literals, because Blazor's diff matches frames by them
        /// between renders. Keep them unique and stable within one method, and don't compute them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            // Wrapped as Func<Task> so the flow page can await the view model command rather than
            // fire and forget it.
            builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            builder.AddAttribute(4, "ForceShowBackButton", true);
            builder.AddAttribute(5, "HiddenStepBar", true);
            // The flow page invokes this fragment whenever it renders its content, so the form is
            // rebuilt from current view model state each time.
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderDetails);
            builder.CloseComponent();
        }

        void RenderDetails(RenderTreeBuilder builder)
        {
            // The local is used only for reading values. The setters below go through
            // ViewModel.NewPerson at invoke time, so they write to whatever object is current when
            // the user edits.
            var person = ViewModel.NewPerson;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content-container");
            builder.AddAttribute(2, ScopeId);

            builder.OpenComponent<TextField>(3);
            builder.AddAttribute(4, "Label", Resources.Relationship);
            builder.AddAttribute(5, "SelectableItems", person.SelectableRelationships);
            builder.AddAttribute(6, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(7, "ErrorText", ViewModel.RelationShipErrorMessage);
            builder.AddAttribute(8, "IncludeBlankSelectableItem", true);
            builder.AddAttribute(9, "DisableBlankSelectableItem", true);
            builder.AddAttribute(10, "Value", person.RelationshipTypeText);
            // Value plus ValueChanged forms a two-way binding, and the callback's receiver is this
            // component.
            builder.AddAttribute(11, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.RelationshipTypeText = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(12);
            builder.AddAttribute(13, "Label", Resources.Gender);
            builder.AddAttribute(14, "EnumType", typeof(Gender));
            builder.AddAttribute(15, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(16, "ErrorText", ViewModel.GenderErrorMessage);
            builder.AddAttribute(17, "Value", person.GenderText);
            builder.AddAttribute(18, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.GenderText = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(19);
            builder.AddAttribute(20, "Label", Resources.Title);
            builder.AddAttribute(21, "ErrorText", ViewModel.TitleErrorMessage);
            builder.AddAttribute(22, "SelectableItems", person.SelectableTitles);
            builder.AddAttribute(23, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(24, "IncludeBlankSelectableItem", true);
            builder.AddAttribute(25, "DisableBlankSelectableItem", true);
            builder.AddAttribute(26, "Value", person.TitleText);
            builder.AddAttribute(27, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.TitleText = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(28);
            builder.AddAttribute(29, "Label", Resources.FirstName);
            builder.AddAttribute(30, "ErrorText", ViewModel.FirstNameErrorMessage);
            builder.AddAttribute(31, "Value", person.GivenName);
            builder.AddAttribute(32, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.GivenName = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(33);
            builder.AddAttribute(34, "Label", Resources.SecondNameOptional);
            builder.AddAttribute(35, "Value", person.MiddleName);
            builder.AddAttribute(36, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.MiddleName = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(37);
            builder.AddAttribute(38, "Label", Resources.LastName);
            builder.AddAttribute(39, "ErrorText", ViewModel.SureNameErrorMessage);
            builder.AddAttribute(40, "Value", person.Surname);
            builder.AddAttribute(41, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.Surname = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(42);
            builder.AddAttribute(43, "Label", Resources.DateOfBirth);
            // Unlike the other fields, date fields use AdditionalErrorText with an
            // IsError/IsErrorChanged pair, so the field itself can report an invalid entry back
            // into HasDOBError.
            builder.AddAttribute(44, "AdditionalErrorText", ViewModel.DOBErrorMessage);
            builder.AddAttribute(45, "EntryIconType", EntryIconType.Calendar);
            // DateTime.Today is read on each render, so a page left open past midnight picks up
            // the new limit at its next render.
            builder.AddAttribute(46, "MaxDate", (DateTime?)DateTime.Today);
            // The raw text goes to the view model method as well as the parsed date going to
            // BirthDate via DateValueChanged. The method group is bound to the view model instance
            // that is current at render time.
            builder.AddAttribute(47, "ValueChanged", Bind<string>(ViewModel.DOBValueChanged));
            builder.AddAttribute(48, "DateValue", person.BirthDate);
            builder.AddAttribute(49, "DateValueChanged", Bind<DateTime?>(value => ViewModel.NewPerson.BirthDate = value));
            builder.AddAttribute(50, "IsError", ViewModel.HasDOBError);
            builder.AddAttribute(51, "IsErrorChanged", Bind<bool>(value => ViewModel.HasDOBError = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(52);
            builder.AddAttribute(53, "Label", Resources.Email);
            builder.AddAttribute(54, "ErrorText", ViewModel.EmailErrorMessage);
            builder.AddAttribute(55, "Value", person.EmailAddress);
            builder.AddAttribute(56, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.EmailAddress = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(57);
            builder.AddAttribute(58, "Label", Resources.Phone);
            builder.AddAttribute(59, "ErrorText", ViewModel.PhoneErrorMessage);
            // Ten placeholder positions grouped four, three and three.
            builder.AddAttribute(60, "Mask", "#### ### ###");
            builder.AddAttribute(61, "Value", person.MobileNumber);
            builder.AddAttribute(62, "ValueChanged", Bind<string>(value => ViewModel.NewPerson.MobileNumber = value));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(63);
            builder.AddAttribute(64, "Label", Resources.CoverageStartDate);
            builder.AddAttribute(65, "AdditionalErrorText", ViewModel.CoverStartDateErrorMessage);
            builder.AddAttribute(66, "EntryIconType", EntryIconType.Calendar);
            // Coverage can start no earlier than today and no later than the view model's
            // MaxEffectDate, which is read again on every render.
            builder.AddAttribute(67, "MinDate", (DateTime?)DateTime.Today);
            builder.AddAttribute(68, "MaxDate", (DateTime?)ViewModel.MaxEffectDate);
            builder.AddAttribute(69, "DateValue", person.EffectiveDate);
            builder.AddAttribute(70, "DateValueChanged", Bind<DateTime?>(value => ViewModel.NewPerson.EffectiveDate = value));
            builder.AddAttribute(71, "IsError", ViewModel.HasStartDateError);
            builder.AddAttribute(72, "IsErrorChanged", Bind<bool>(value => ViewModel.HasStartDateError = value));
            builder.CloseComponent();

            // Each helper call is wrapped in its own region, so the helpers can reuse sequence
            // numbers from 0 without clashing with the outer numbers. The region numbers 73 to 84
            // are this method's own sequence.
            builder.OpenRegion(73);
            RenderQuestion(builder, "font-body", Resources.DoYouHaveMedicareDetailsForThisPerson);
            builder.CloseRegion();

            builder.OpenRegion(74);
            // Both options share the group name, so the browser keeps them exclusive. With
            // HaveMedicare false, as for a new bool, "No" is the one rendered checked.
            RenderRadioOption(builder, "HaveMedicare", "0", "No", !person.HaveMedicare, () => HaveMedicare(false), Resources.No, false);
            builder.CloseRegion();

            builder.OpenRegion(75);
            RenderRadioOption(builder, "HaveMedicare", "1", "Yes", person.HaveMedicare, () => HaveMedicare(true), Resources.Yes, false);
            builder.CloseRegion();

            // When this flag is false, the student and transfer questions are not rendered at all,
            // and their NewPerson values are left as they are.
            if (ViewModel.ShowStudentField)
            {
                builder.OpenRegion(76);
                RenderQuestion(builder, "font-body question", Resources.IsThisPersonFulltimeStudent);
                builder.CloseRegion();

                builder.OpenRegion(77);
                // These ids must stay unique on the page, because each label finds its input by
                // id. Only this pair asks for the whitespace before the label.
                RenderRadioOption(builder, "IsFullTimeStudent", "4", "No", !person.IsStudent, () => IsFullTimeStudent(false), Resources.No, true);
                builder.CloseRegion();

                builder.OpenRegion(78);
                RenderRadioOption(builder, "IsFullTimeStudent", "5", "Yes", person.IsStudent, () => IsFullTimeStudent(true), Resources.Yes, true);
                builder.CloseRegion();

                // Shown whenever IsStudent is false, including before the user has chosen, because
                // "No" is then the checked option.
                if (!person.IsStudent)
                {
                    builder.OpenRegion(79);
                    RenderAlert(builder, Resources.AddPeopleStudentIncressPremiumText);
                    builder.CloseRegion();
                }

                builder.OpenRegion(80);
                RenderQuestion(builder, "font-body question", Resources.IsThisPersonTransferringFromAnotherHealthFund);
                builder.CloseRegion();

                builder.OpenRegion(81);
                RenderRadioOption(builder, "TransferringFromOtherFund", "6", "No", !person.TransferringHealthFund, () => TransferringFromOtherFund(false), Resources.No, false);
                builder.CloseRegion();

                builder.OpenRegion(82);
                RenderRadioOption(builder, "TransferringFromOtherFund", "7", "Yes", person.TransferringHealthFund, () => TransferringFromOtherFund(true), Resources.Yes, false);
                builder.CloseRegion();
            }

            // The two card flags are checked independently, so if both are set, both alerts render
            // one after the other.
            if (ViewModel.ShowOver18MembershipCard)
            {
                builder.OpenRegion(83);
                RenderAlert(builder, Resources.WeLlSendANewMembershipCardForThisPersonToTheAddressListedOnTheMembership);
                builder.CloseRegion();
            }

            if (ViewModel.ShowUnder18MembershipCard)
            {
                builder.OpenRegion(84);
                RenderAlert(builder, Resources.AddPersonUnder18MembershipCardTextForDependent);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        void RenderQuestion(RenderTreeBuilder builder, string cssClass, string text)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, ScopeId);
            builder.AddContent(3, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a div holding an input and a label linked by for/id. The browser fires change
        /// only on the option that becomes checked, so onChange takes no argument, and each caller
        /// bakes the option's bool into its lambda.
        /// </summary>
        void RenderRadioOption(RenderTreeBuilder builder, string groupName, string id, string value, bool isChecked, Action onChange, string label, bool spaceBeforeLabel)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "radio-container");
            builder.AddAttribute(2, ScopeId);

            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "type", "radio");
            builder.AddAttribute(5, "name", groupName);
            builder.AddAttribute(6, "class", "radio-field");
            builder.AddAttribute(7, "id", id);
            builder.AddAttribute(8, "Value", value);
            // Blazor omits a boolean attribute whose value is false, so only the checked option
            // gets the attribute.
            builder.AddAttribute(9, "checked", isChecked);
            // Created with this component as receiver, so after the setter runs the event is
            // dispatched through the page. The conditional sections then follow the new value on
            // re-render.
            builder.AddAttribute(10, "onchange", EventCallback.Factory.Create(this, onChange));
            builder.AddAttribute(11, ScopeId);
            builder.CloseElement();

            if (spaceBeforeLabel)
            {
                // Whitespace between inline elements renders as a single space before the label.
                builder.AddMarkupContent(12, "\n                    ");
            }

            builder.OpenElement(13, "label");
            builder.AddAttribute(14, "class", "font-body-medium");
            builder.AddAttribute(15, "for", id);
            builder.AddAttribute(16, ScopeId);
            builder.AddContent(17, label);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The wrapper div is what carries the scope attribute, since the Alert component is not
        /// itself an HTML element that scoped CSS can target.
        /// </summary>
        void RenderAlert(RenderTreeBuilder builder, string text)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, ScopeId);
            builder.OpenComponent<Alert>(2);
            builder.AddAttribute(3, "Text", text);
            builder.AddAttribute(4, "Style", AlertStyle.Info);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Shared helper that turns a setter into an EventCallback&lt;T&gt; with this component as
        /// receiver, used for every field's change callback.
        /// </summary>
        EventCallback<T> Bind<T>(Action<T> setter)
        {
            return EventCallback.Factory.Create(this, setter);
        }

        #endregion

        #region Private view methods

        /// <summary>
        /// The command is run with a null parameter and awaited, so the flow page sees its
        /// completion.
        /// </summary>
        async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync(null);
        }

        #endregion

        #region Cheching the radio button fields

        /// <summary>
        /// The three setters below only change NewPerson. Any visible effect, such as the premium
        /// alert toggling, comes from the re-render that follows the change event.
        /// </summary>
        public void IsFullTimeStudent(bool value)
        {
            ViewModel.NewPerson.IsStudent = value;
        }

        public void TransferringFromOtherFund(bool value)
        {
            ViewModel.NewPerson.TransferringHealthFund = value;
        }

        public void HaveMedicare(bool value)
        {
            ViewModel.NewPerson.HaveMedicare = value;
        }

        #endregion
    }
}
