/*
 * Renders, in hand-written render-tree code rather than markup, a form that collects a new
 * person's relationship, gender, title, names, birth date, contact details, cover start date and
 * three yes/no answers. BuildRenderTree wraps the form in a BaseFlowPage, passing it the view
 * model, the Next action and BuildContent as its child content. Text and date fields write
 * straight into ViewModel.NewPerson through their change callbacks, and the radio pairs set its
 * bool flags through the three public setters. Error texts, error flags and the visibility of the
 * rebate and premium sections are read from the view model on every render, so the form always
 * mirrors its current state.
 */
using System;
using System.Threading.Tasks;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Fusion.MobileHealthFund.Core;
using MobileHealthFund.Web.Shared;
using Alert = MobileHealthFund.Web.Shared.Alert;
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople;

[Route("/membership/addpeople/SpousePartner")]
[Layout(typeof(MenuLayout))]
public class SpousePartnerPage : ViewModelComponent<SpousePartnerViewModel>
{
    /// <summary>
    /// Each element opened with OpenElement in BuildContent gets this name as a valueless
    /// attribute, so style rules that select on it apply only to this page's own elements; the
    /// TextField and Alert components do not receive it.
    /// </summary>
    private const string CssScope = "b-ppeam0rycb";

    [Inject]
    private IJSRuntime jsRuntime { get; set; }

    /// <summary>
    /// Hands all page chrome to BaseFlowPage and supplies only settings plus the form body;
    /// sequence numbers 0 to 6 stay fixed so the renderer can diff this frame tree between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BaseFlowPage>(0);
        builder.AddAttribute(1, "ViewModel", ViewModel);
        // The method group must be cast to a delegate type before it can be passed as an object
        // attribute value; BaseFlowPage then calls it to advance the flow.
        builder.AddAttribute(2, "NextCommand", (Func<Task>)Next);
        builder.AddAttribute(3, "ShowSignInHelpMessage", false);
        builder.AddAttribute(4, "ForceShowBackButton", true);
        builder.AddAttribute(5, "HiddenStepBar", true);
        // Casting to RenderFragment makes BuildContent the flow page's child content, so it runs
        // each time BaseFlowPage renders its body.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildContent);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the whole form inside one content-container div; sequence numbers are hard-coded,
    /// increase through the method and are never reused, which keeps the diff stable even when the
    /// conditional blocks below add or drop frames.
    /// </summary>
    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "content-container");
        builder.AddAttribute(9, CssScope);

        // Relationship choices come from NewPerson.SelectableRelationships, with a blank entry
        // included and marked disabled; the chosen text is stored in RelationshipTypeText, and
        // RelationShipErrorMessage is shown under the field.
        builder.OpenComponent<TextField>(10);
        builder.AddAttribute(11, "Label", Resources.Relationship);
        builder.AddAttribute(12, "SelectableItems", ViewModel.NewPerson.SelectableRelationships);
        builder.AddAttribute(13, "EntryIconType", EntryIconType.Dropdown);
        builder.AddAttribute(14, "ErrorText", ViewModel.RelationShipErrorMessage);
        builder.AddAttribute(15, "IncludeBlankSelectableItem", true);
        builder.AddAttribute(16, "DisableBlankSelectableItem", true);
        builder.AddAttribute(17, "Value", ViewModel.NewPerson.RelationshipTypeText);
        // Passing this as the receiver ties the callback to this component; the lambda only
        // assigns the text, and any validation is left to the view model.
        builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.RelationshipTypeText = value));
        builder.CloseComponent();

        // Unlike the other dropdowns, the gender options come from the Gender enum type rather
        // than from a list on the view model, and the selection is stored as text in GenderText.
        builder.OpenComponent<TextField>(20);
        builder.AddAttribute(21, "Label", Resources.Gender);
        builder.AddAttribute(22, "EnumType", typeof(Gender));
        builder.AddAttribute(23, "EntryIconType", EntryIconType.Dropdown);
        builder.AddAttribute(24, "ErrorText", ViewModel.GenderErrorMessage);
        builder.AddAttribute(25, "Value", ViewModel.NewPerson.GenderText);
        builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.GenderText = value));
        builder.CloseComponent();

        // Titles use the same blank-but-disabled first entry as the relationship field and store
        // the selected text in TitleText.
        builder.OpenComponent<TextField>(28);
        builder.AddAttribute(29, "Label", Resources.Title);
        builder.AddAttribute(30, "ErrorText", ViewModel.TitleErrorMessage);
        builder.AddAttribute(31, "SelectableItems", ViewModel.NewPerson.SelectableTitles);
        builder.AddAttribute(32, "EntryIconType", EntryIconType.Dropdown);
        builder.AddAttribute(33, "IncludeBlankSelectableItem", true);
        builder.AddAttribute(34, "DisableBlankSelectableItem", true);
        builder.AddAttribute(35, "Value", ViewModel.NewPerson.TitleText);
        builder.AddAttribute(36, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.TitleText = value));
        builder.CloseComponent();

        builder.OpenComponent<TextField>(38);
        builder.AddAttribute(39, "Label", Resources.FirstName);
        builder.AddAttribute(40, "ErrorText", ViewModel.FirstNameErrorMessage);
        builder.AddAttribute(41, "Value", ViewModel.NewPerson.GivenName);
        builder.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.GivenName = value));
        builder.CloseComponent();

        // No error text is passed here, so the middle name never shows a validation message from
        // this page.
        builder.OpenComponent<TextField>(44);
        builder.AddAttribute(45, "Label", Resources.SecondNameOptional);
        builder.AddAttribute(46, "Value", ViewModel.NewPerson.MiddleName);
        builder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MiddleName = value));
        builder.CloseComponent();

        builder.OpenComponent<TextField>(49);
        builder.AddAttribute(50, "Label", Resources.LastName);
        builder.AddAttribute(51, "ErrorText", ViewModel.SureNameErrorMessage);
        builder.AddAttribute(52, "Value", ViewModel.NewPerson.Surname);
        builder.AddAttribute(53, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.Surname = value));
        builder.CloseComponent();

        // The date field reports three things separately: the raw typed text goes to
        // ViewModel.DOBValueChanged, the parsed date goes to NewPerson.BirthDate, and the error
        // flag is bound both ways to HasDOBError.
        builder.OpenComponent<TextField>(55);
        builder.AddAttribute(56, "Label", Resources.DateOfBirth);
        builder.AddAttribute(57, "AdditionalErrorText", ViewModel.DOBErrorMessage);
        // DateTime.Now is read on every render, so the latest selectable birth date moves forward
        // with the clock rather than staying fixed at page load.
        builder.AddAttribute(58, "MaxDate", (DateTime?)DateTime.Now);
        builder.AddAttribute(59, "EntryIconType", EntryIconType.Calendar);
        // Wrapping the view-model method in Action<string> lets the factory build a string
        // EventCallback from a method group rather than a lambda.
        builder.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(ViewModel.DOBValueChanged)));
        builder.AddAttribute(61, "DateValue", ViewModel.NewPerson.BirthDate);
        builder.AddAttribute(62, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => ViewModel.NewPerson.BirthDate = value));
        // IsError goes in and IsErrorChanged comes back, so either the field or the view model can
        // set the date error and the other side sees it on the next render.
        builder.AddAttribute(63, "IsError", ViewModel.HasDOBError);
        builder.AddAttribute(64, "IsErrorChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.HasDOBError = value));
        builder.CloseComponent();

        builder.OpenComponent<TextField>(66);
        builder.AddAttribute(67, "Label", Resources.Email);
        builder.AddAttribute(68, "ErrorText", ViewModel.EmailErrorMessage);
        builder.AddAttribute(69, "Value", ViewModel.NewPerson.EmailAddress);
        builder.AddAttribute(70, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.EmailAddress = value));
        builder.CloseComponent();

        builder.OpenComponent<TextField>(72);
        builder.AddAttribute(73, "Label", Resources.Phone);
        builder.AddAttribute(74, "ErrorText", ViewModel.PhoneErrorMessage);
        // The mask has ten # positions grouped four, three and three; the typed value still goes
        // unchanged into NewPerson.MobileNumber through the callback.
        builder.AddAttribute(75, "Mask", "#### ### ###");
        builder.AddAttribute(76, "Value", ViewModel.NewPerson.MobileNumber);
        builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MobileNumber = value));
        builder.CloseComponent();

        // The cover start date is limited to the range from now to ViewModel.MaxEffectDate; for
        // example, with a MaxEffectDate thirty days ahead, only today through that thirtieth day
        // can be picked.
        builder.OpenComponent<TextField>(79);
        builder.AddAttribute(80, "Label", Resources.CoverageStartDate);
        builder.AddAttribute(81, "AdditionalErrorText", ViewModel.CoverStartDateErrorMessage);
        builder.AddAttribute(82, "EntryIconType", EntryIconType.Calendar);
        builder.AddAttribute(83, "MinDate", (DateTime?)DateTime.Now);
        builder.AddAttribute(84, "MaxDate", (DateTime?)ViewModel.MaxEffectDate);
        builder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(ViewModel.CoverStartValueChanged)));
        builder.AddAttribute(86, "DateValue", ViewModel.NewPerson.EffectiveDate);
        builder.AddAttribute(87, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => ViewModel.NewPerson.EffectiveDate = value));
        builder.AddAttribute(88, "IsError", ViewModel.HasStartDateError);
        builder.AddAttribute(89, "IsErrorChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.HasStartDateError = value));
        builder.CloseComponent();

        // Each yes/no question is a text div followed by two radio-container divs, one input and
        // one label each, and the shared name attribute makes the two inputs one exclusive group.
        builder.OpenElement(91, "div");
        builder.AddAttribute(92, "class", "font-body");
        builder.AddAttribute(93, CssScope);
        builder.AddContent(94, Resources.DoYouHaveMedicareDetailsForThisPerson);
        builder.CloseElement();

        builder.OpenElement(96, "div");
        builder.AddAttribute(97, "class", "radio-container");
        builder.AddAttribute(98, CssScope);
        builder.OpenElement(99, "input");
        builder.AddAttribute(100, "type", "radio");
        builder.AddAttribute(101, "name", "HaveMedicare");
        builder.AddAttribute(102, "class", "radio-field");
        // The id and the label's for value must match and must differ from the other groups' ids
        // (0, 1, 4, 5, 6, 7), or clicking a label would select the wrong input.
        builder.AddAttribute(103, "id", "0");
        builder.AddAttribute(104, "Value", "No");
        // The checked attribute is added only when the model says No, and the Yes input below uses
        // the opposite test, so exactly one input in the pair renders as checked.
        if (!ViewModel.NewPerson.HaveMedicare)
        {
            builder.AddAttribute(105, "checked");
        }
        // The handler passes a fixed value instead of reading the input, so selecting No always
        // stores false, whatever the element's value attribute holds.
        builder.AddAttribute(106, "onchange", (Action)(() => HaveMedicare(false)));
        builder.AddAttribute(107, CssScope);
        builder.CloseElement();
        builder.OpenElement(116, "label");
        builder.AddAttribute(117, "class", "font-body-medium");
        builder.AddAttribute(118, "for", "0");
        builder.AddAttribute(119, CssScope);
        builder.AddContent(120, Resources.No);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(122, "div");
        builder.AddAttribute(123, "class", "radio-container");
        builder.AddAttribute(124, CssScope);
        builder.OpenElement(125, "input");
        builder.AddAttribute(126, "type", "radio");
        builder.AddAttribute(127, "name", "HaveMedicare");
        builder.AddAttribute(128, "class", "radio-field");
        builder.AddAttribute(129, "id", "1");
        builder.AddAttribute(130, "Value", "Yes");
        if (ViewModel.NewPerson.HaveMedicare)
        {
            builder.AddAttribute(131, "checked");
        }
        builder.AddAttribute(132, "onchange", (Action)(() => HaveMedicare(true)));
        builder.AddAttribute(133, CssScope);
        builder.CloseElement();
        builder.OpenElement(142, "label");
        builder.AddAttribute(143, "class", "font-body-medium");
        builder.AddAttribute(144, "for", "1");
        builder.AddAttribute(145, CssScope);
        builder.AddContent(146, Resources.Yes);
        builder.CloseElement();
        builder.CloseElement();

        // When ShowRebateField is false, the rebate question, its radio pair and the warning alert
        // are all omitted, and IsRebateApplicant keeps whatever value it already had.
        if (ViewModel.ShowRebateField)
        {
            builder.OpenElement(147, "div");
            builder.AddAttribute(148, "class", "font-body");
            builder.AddAttribute(149, CssScope);
            builder.AddContent(150, Resources.DoesThisPersonWantToRegisterToReceiveTheGovernmentHealthRebate);
            builder.CloseElement();

            builder.OpenElement(151, "div");
            builder.AddAttribute(152, "class", "radio-container");
            builder.AddAttribute(153, CssScope);
            builder.OpenElement(154, "input");
            builder.AddAttribute(155, "type", "radio");
            builder.AddAttribute(156, "name", "WantRebate");
            builder.AddAttribute(157, "class", "radio-field");
            builder.AddAttribute(158, "id", "4");
            builder.AddAttribute(159, "Value", "No");
            if (!ViewModel.NewPerson.IsRebateApplicant)
            {
                builder.AddAttribute(160, "checked");
            }
            builder.AddAttribute(161, "onchange", (Action)(() => WantRebate(false)));
            builder.AddAttribute(162, CssScope);
            builder.CloseElement();
            builder.OpenElement(171, "label");
            builder.AddAttribute(172, "class", "font-body-medium");
            builder.AddAttribute(173, "for", "4");
            builder.AddAttribute(174, CssScope);
            builder.AddContent(175, Resources.No);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(176, "div");
            builder.AddAttribute(177, "class", "radio-container");
            builder.AddAttribute(178, CssScope);
            builder.OpenElement(179, "input");
            builder.AddAttribute(180, "type", "radio");
            builder.AddAttribute(181, "name", "WantRebate");
            builder.AddAttribute(182, "class", "radio-field");
            builder.AddAttribute(183, "id", "5");
            builder.AddAttribute(184, "Value", "Yes");
            if (ViewModel.NewPerson.IsRebateApplicant)
            {
                builder.AddAttribute(185, "checked");
            }
            builder.AddAttribute(186, "onchange", (Action)(() => WantRebate(true)));
            builder.AddAttribute(187, CssScope);
            builder.CloseElement();
            builder.OpenElement(196, "label");
            builder.AddAttribute(197, "class", "font-body-medium");
            builder.AddAttribute(198, "for", "5");
            builder.AddAttribute(199, CssScope);
            builder.AddContent(200, Resources.Yes);
            builder.CloseElement();
            builder.CloseElement();

            // The alert sits inside a div carrying the scope attribute, because the Alert
            // component itself cannot receive it.
            builder.OpenElement(201, "div");
            builder.AddAttribute(202, CssScope);
            builder.OpenComponent<Alert>(203);
            builder.AddAttribute(204, "Text", Resources.AddPeopleAddingPartnerWarningMessage);
            builder.AddAttribute(205, "Style", AlertStyle.Warning);
            builder.CloseComponent();
            builder.CloseElement();
        }

        // This question is always shown, and its radio pair writes
        // NewPerson.TransferringHealthFund.
        builder.OpenElement(206, "div");
        builder.AddAttribute(207, "class", "font-body");
        builder.AddAttribute(208, CssScope);
        builder.AddContent(209, Resources.IsThisPersonTransferringFromAnotherHealthFund);
        builder.CloseElement();

        builder.OpenElement(211, "div");
        builder.AddAttribute(212, "class", "radio-container");
        builder.AddAttribute(213, CssScope);
        builder.OpenElement(214, "input");
        builder.AddAttribute(215, "type", "radio");
        builder.AddAttribute(216, "name", "TransferringFromOtherFund");
        builder.AddAttribute(217, "class", "radio-field");
        builder.AddAttribute(218, "id", "6");
        builder.AddAttribute(219, "Value", "No");
        if (!ViewModel.NewPerson.TransferringHealthFund)
        {
            builder.AddAttribute(220, "checked");
        }
        builder.AddAttribute(221, "onchange", (Action)(() => TransferringFromOtherFund(false)));
        builder.AddAttribute(222, CssScope);
        builder.CloseElement();
        builder.OpenElement(231, "label");
        builder.AddAttribute(232, "class", "font-body-medium");
        builder.AddAttribute(233, "for", "6");
        builder.AddAttribute(234, CssScope);
        builder.AddContent(235, Resources.No);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(237, "div");
        builder.AddAttribute(238, "class", "radio-container");
        builder.AddAttribute(239, CssScope);
        builder.OpenElement(240, "input");
        builder.AddAttribute(241, "type", "radio");
        builder.AddAttribute(242, "name", "TransferringFromOtherFund");
        builder.AddAttribute(243, "class", "radio-field");
        builder.AddAttribute(244, "id", "7");
        builder.AddAttribute(245, "Value", "Yes");
        if (ViewModel.NewPerson.TransferringHealthFund)
        {
            builder.AddAttribute(246, "checked");
        }
        builder.AddAttribute(247, "onchange", (Action)(() => TransferringFromOtherFund(true)));
        builder.AddAttribute(248, CssScope);
        builder.CloseElement();
        builder.OpenElement(257, "label");
        builder.AddAttribute(258, "class", "font-body-medium");
        builder.AddAttribute(259, "for", "7");
        builder.AddAttribute(260, CssScope);
        builder.AddContent(261, Resources.Yes);
        builder.CloseElement();
        builder.CloseElement();

        // This warning appears only while NewPerson reports that the additional-premium message
        // should be shown, so it can appear or disappear as the person's details change.
        if (ViewModel.NewPerson.ShowAddtionalPremiumMessageForSpouses)
        {
            builder.OpenComponent<Alert>(262);
            builder.AddAttribute(263, "MarkDownMessage", Resources.SpousesOver31MaySubjectAdditionalPremiums);
            builder.AddAttribute(264, "Style", AlertStyle.Warning);
            builder.CloseComponent();
        }

        // This card notice has no condition and is rendered on every pass, last in the form.
        builder.OpenComponent<Alert>(268);
        builder.AddAttribute(269, "MarkDownMessage", Resources.ACardWillBeAutomaticallySentToTheAddress);
        builder.AddAttribute(270, "Style", AlertStyle.Warning);
        builder.CloseComponent();

        // Closes the content-container div opened at the start of BuildContent; every element and
        // component opened in between is closed before this line.
        builder.CloseElement();
    }

    /// <summary>
    /// Only forwards to the view model's NextCommand; any validation or navigation that follows
    /// happens there, and this method completes when that command's task completes.
    /// </summary>
    private async Task Next()
    {
        await ViewModel.NextCommand.ExecuteAsync();
    }

    /// <summary>
    /// Called from the rebate radio pair; it only sets the flag, and the checked state follows on
    /// the next render, which reads IsRebateApplicant again.
    /// </summary>
    public void WantRebate(bool value)
    {
        ViewModel.NewPerson.IsRebateApplicant = value;
    }

    /// <summary>
    /// Set by the transfer radio pair with a fixed true or false, so the model flag always matches
    /// the input last changed.
    /// </summary>
    public void TransferringFromOtherFund(bool value)
    {
        ViewModel.NewPerson.TransferringHealthFund = value;
    }

    /// <summary>
    /// Set by the Medicare radio pair; BuildContent reads HaveMedicare to decide which input
    /// carries the checked attribute.
    /// </summary>
    public void HaveMedicare(bool value)
    {
        ViewModel.NewPerson.HaveMedicare = value;
    }
}
