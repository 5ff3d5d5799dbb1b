/*
 * Renders the rebate declaration review step as a read-only summary of the user's answers, grouped
 * into titled sections, inside the shared flow page. All values are read from the view model. The
 * only value written back is the declaration checkbox, and each section's edit button runs the
 * matching update command. The flow page's next action runs SubmitCommand. A section appears only
 * when its view model data is present, so missing policy holder, Medicare, other people or income
 * data hides that section instead of showing empty rows. BuildRenderTree hands BuildReviewContent
 * to the flow page as its child content.
 */
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core;
using Microsoft.AspNetCore.Components;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Pages.RebateDeclaration;

/// <summary>
/// Blazor matches this path when navigating to the review step, and the view model type comes from
/// the ViewModelComponent base.
/// </summary>
[Route("/rebatedeclaration/review")]
public class RebateDeclarationReviewPage : ViewModelComponent<RebateDeclarationReviewViewModel>
{
    /// <summary>
    /// Blazor fills this from dependency injection before the first render. The null-forgiving
    /// initialiser only silences the nullable warning, so the property must be registered as a
    /// service or the SVG lookups below will fail.
    /// </summary>
    [Inject] public AssetHelper AssetHelper { get; set; } = null!;

    /// <summary>
    /// Builds only the outer shell, a BaseFlowPage, and passes it the view model, the submit action
    /// and the review body. The flow page decides where that body and the next button appear.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseFlowPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        // Each next action awaits SubmitCommand with a null parameter. The page does not check the
        // declaration checkbox itself, so any acceptance rule has to sit in the command, which can
        // report back through RebateDeclarationAcceptedErrorMessage.
        __builder.AddAttribute(2, "NextCommand", async () => await ViewModel.SubmitCommand.ExecuteAsync(null));
        // The sign-in help text of the flow page is turned off for this step.
        __builder.AddAttribute(3, "ShowSignInHelpMessage", false);
        // The method group converts to a RenderFragment, so the flow page calls BuildReviewContent
        // with its own builder whenever it renders its child content.
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildReviewContent);
        __builder.CloseComponent();
    }

    /// <summary>
    /// Writes the review body top to bottom in a fixed order: optional summary, policy details,
    /// covered-people notice, the four optional data sections, optional privacy text, and finally
    /// the declaration checkbox with its error. Every OpenElement or OpenComponent is paired with a
    /// Close call, and the nesting of these pairs must match the HTML structure.
    /// </summary>
    private void BuildReviewContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
    {
        __builder2.OpenElement(5, "div");
        __builder2.AddAttribute(6, "class", "review-content");
            // The introductory summary is optional content, and nothing is rendered for it when
            // the view model has none.
            if (ViewModel.RebateDeclarationSummaryContent != null) 
            {
                __builder2.OpenElement(8, "div");
                __builder2.AddAttribute(9, "class", "font-subheadline");
                // Casting to MarkupString makes Blazor insert the text as HTML rather than
                // escaping it, so tags in the content render as formatting.
                __builder2.AddContent(11, (MarkupString)ViewModel.RebateDeclarationSummaryContent.Text);
                __builder2.CloseElement();
            }
            __builder2.OpenElement(12, "div");
            __builder2.AddAttribute(13, "class", "section-container");
                __builder2.OpenElement(15, "div");
                __builder2.AddAttribute(16, "class", "section-header-container");
                    __builder2.AddMarkupContent(18, "<h3 class=\"font-title-2 section-header-title\">\n                    Policy details\n                </h3>");
                    // The policy details section always shows, but its edit button appears only
                    // when the view model allows changing the premium reduction start date.
                    if (ViewModel.AllowUpdateDatePremiumReductionToCommence)
                    {
                        __builder2.OpenElement(19, "div");
                        __builder2.AddAttribute(20, "class", "section-header-button");
                            __builder2.OpenElement(22, "button");
                            __builder2.AddAttribute(23, "aria-label", "Edit Policy details");
                            __builder2.AddAttribute(24, "title", "Edit Policy details");
                            __builder2.AddAttribute(25, "class", "custom-label__button | u-focus-keyboard--button");
                            __builder2.AddAttribute(26, "type", "button");
                            // Creating the callback with this as receiver makes Blazor re-render
                            // this page after the command's task completes, so changes the command
                            // makes to the view model show without a manual StateHasChanged.
                            __builder2.AddAttribute(27, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ViewModel.UpdatePolicyDetailsCommand.ExecuteAsync(null)));
                                __builder2.OpenElement(29, "svg");
                                __builder2.AddAttribute(30, "alt");
                                __builder2.AddAttribute(31, "height", "20");
                                __builder2.AddAttribute(32, "width", "20");
                                    __builder2.OpenElement(34, "use");
                                    // AssetHelper turns the icon name into the href the SVG use
                                    // element points at. The same edit icon is used by every
                                    // section's button.
                                    __builder2.AddAttribute(35, "href", AssetHelper.GetSvgPath("ui_edit"));
                                    __builder2.CloseElement();
                                __builder2.CloseElement();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                __builder2.CloseElement();
                __builder2.AddMarkupContent(37, "\n\n            ");
                __builder2.OpenElement(38, "div");
                __builder2.AddAttribute(39, "class", "items-container");
                    __builder2.OpenComponent<LabelAndValue>(41);
                    __builder2.AddAttribute(42, "Label", "Health fund");
                    // FundName and MembershipId are turned to text with ToString, whatever their
                    // underlying type.
                    __builder2.AddAttribute(43, "Value", ViewModel.FundName.ToString());
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(44, "\n                ");
                    __builder2.OpenComponent<LabelAndValue>(45);
                    __builder2.AddAttribute(46, "Label", Resources.MembershipId);
                    __builder2.AddAttribute(47, "Value", ViewModel.MembershipId.ToString());
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(48, "\n                ");
                    __builder2.OpenComponent<LabelAndValue>(49);
                    __builder2.AddAttribute(50, "Label", "Are you covered by the policy?");
                    // This answer is a fixed "Yes" and is not read from the view model.
                    __builder2.AddAttribute(51, "Value", "Yes");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(52, "\n                ");
                    __builder2.OpenComponent<LabelAndValue>(53);
                    __builder2.AddAttribute(54, "Label", Resources.DatePremiumReductionToCommence);
                    // The format puts the day first and zero-pads day and month to two digits,
                    // with a four-digit year. Because the format is custom, "/" is replaced by the
                    // current culture's date separator.
                    __builder2.AddAttribute(55, "Value", ViewModel.DatePremiumReductionToCommence.ToString("dd/MM/yyyy"));
                    __builder2.CloseComponent();
                __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(56, "\n\n        ");
            // This notice about who is covered renders on every visit, outside any conditional
            // section.
            __builder2.OpenElement(57, "div");
            __builder2.AddAttribute(58, "class", "covered-info-container");
                __builder2.OpenElement(60, "svg");
                __builder2.AddAttribute(61, "alt");
                __builder2.AddAttribute(62, "height", "20");
                __builder2.AddAttribute(63, "width", "20");
                    __builder2.OpenElement(65, "use");
                    __builder2.AddAttribute(66, "href", AssetHelper.GetSvgPath("info_warning"));
                    __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(68, "\n            ");
                __builder2.OpenElement(69, "span");
                __builder2.AddAttribute(70, "class", "font-subheadline");
                __builder2.AddContent(72, Resources.RebateApplicantsCoveredInfo);
                __builder2.CloseElement();
            __builder2.CloseElement();
            // The whole "Your details" block depends on PolicyHolder. Phone and address come from
            // separate view model properties but are shown only inside this block.
            if (ViewModel.PolicyHolder != null) 
            {
                __builder2.OpenElement(73, "div");
                __builder2.AddAttribute(74, "class", "section-container");
                    __builder2.OpenElement(76, "div");
                    __builder2.AddAttribute(77, "class", "section-header-container");
                        __builder2.AddMarkupContent(79, "<h3 class=\"font-title-2 section-header-title\">\n                        Your details\n                    </h3>\n                    ");
                        __builder2.OpenElement(80, "div");
                        __builder2.AddAttribute(81, "class", "section-header-button");
                            __builder2.OpenElement(83, "button");
                            __builder2.AddAttribute(84, "aria-label", "Edit Your details");
                            __builder2.AddAttribute(85, "title", "Edit Your details");
                            __builder2.AddAttribute(86, "class", "custom-label__button | u-focus-keyboard--button");
                            __builder2.AddAttribute(87, "type", "button");
                            __builder2.AddAttribute(88, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ViewModel.UpdateYourDetailsCommand.ExecuteAsync(null)));
                                __builder2.OpenElement(90, "svg");
                                __builder2.AddAttribute(91, "alt");
                                __builder2.AddAttribute(92, "height", "20");
                                __builder2.AddAttribute(93, "width", "20");
                                    __builder2.OpenElement(95, "use");
                                    __builder2.AddAttribute(96, "href", AssetHelper.GetSvgPath("ui_edit"));
                                    __builder2.CloseElement();
                                __builder2.CloseElement();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(98, "\n                ");
                    __builder2.OpenElement(99, "div");
                    __builder2.AddAttribute(100, "class", "items-container");
                        __builder2.OpenComponent<LabelAndValue>(102);
                        __builder2.AddAttribute(103, "Label", Resources.Name);
                        // PolicyHolder is known to be non-null here because of the enclosing
                        // check. A null date of birth or gender passes null to LabelAndValue.
                        __builder2.AddAttribute(104, "Value", ViewModel.PolicyHolder.Name);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(105, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(106);
                        __builder2.AddAttribute(107, "Label", Resources.DateOfBirth);
                        __builder2.AddAttribute(108, "Value", ViewModel.PolicyHolder?.DateOfBirth?.ToString("dd/MM/yyyy"));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(109, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(110);
                        __builder2.AddAttribute(111, "Label", "Gender");
                        __builder2.AddAttribute(112, "Value", ViewModel.PolicyHolder?.Gender);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(113, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(114);
                        __builder2.AddAttribute(115, "Label", Resources.PhoneNumber);
                        // PhoneNumber and HomeAddress may be null independently of PolicyHolder.
                        // The null-conditional calls then pass null as the value instead of
                        // throwing.
                        __builder2.AddAttribute(116, "Value", ViewModel.PhoneNumber?.Number);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(117, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(118);
                        __builder2.AddAttribute(119, "Label", Resources.ResidentialAddress);
                        __builder2.AddAttribute(120, "Value", ViewModel.HomeAddress?.ToSingleLineString());
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(121, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(122);
                        __builder2.AddAttribute(123, "Label", Resources.PostalAddress);
                        // A postal address that is null, or whose single-line form is empty or
                        // whitespace, is shown as the "same as home address" text. Otherwise
                        // ToSingleLineString is called a second time to produce the value.
                        __builder2.AddAttribute(124, "Value", string.IsNullOrWhiteSpace(ViewModel.PostalAddress?.ToSingleLineString()) ? Resources.SameAsHomeAddress : ViewModel.PostalAddress.ToSingleLineString());
                        __builder2.CloseComponent();
                    __builder2.CloseElement();
                __builder2.CloseElement();
            }
            // The Medicare section depends only on MedicareDetails being set. Its optional rows
            // are controlled by separate view model flags, not by whether the card fields have
            // values.
            if (ViewModel.MedicareDetails != null) 
            {
                __builder2.OpenElement(125, "div");
                __builder2.AddAttribute(126, "class", "section-container");
                    __builder2.OpenElement(128, "div");
                    __builder2.AddAttribute(129, "class", "section-header-container");
                        __builder2.AddMarkupContent(131, "<h3 class=\"font-title-2 section-header-title\">\n                        Medicare card details\n                    </h3>\n                    ");
                        __builder2.OpenElement(132, "div");
                        __builder2.AddAttribute(133, "class", "section-header-button");
                            __builder2.OpenElement(135, "button");
                            __builder2.AddAttribute(136, "aria-label", "Edit Medicare card details");
                            __builder2.AddAttribute(137, "title", "Edit Medicare card details");
                            __builder2.AddAttribute(138, "class", "custom-label__button | u-focus-keyboard--button");
                            __builder2.AddAttribute(139, "type", "button");
                            __builder2.AddAttribute(140, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ViewModel.UpdateMedicareDetailsCommand.ExecuteAsync(null)));
                                __builder2.OpenElement(142, "svg");
                                __builder2.AddAttribute(143, "alt");
                                __builder2.AddAttribute(144, "height", "20");
                                __builder2.AddAttribute(145, "width", "20");
                                    __builder2.OpenElement(147, "use");
                                    __builder2.AddAttribute(148, "href", AssetHelper.GetSvgPath("ui_edit"));
                                    __builder2.CloseElement();
                                __builder2.CloseElement();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(150, "\n                ");
                    __builder2.OpenElement(151, "div");
                    __builder2.AddAttribute(152, "class", "items-container");
                        __builder2.OpenComponent<LabelAndValue>(154);
                        __builder2.AddAttribute(155, "Label", "Medicare card number");
                        __builder2.AddAttribute(156, "Value", ViewModel.MedicareDetails.CardNumber);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(157, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(158);
                        __builder2.AddAttribute(159, "Label", "Reference number");
                        __builder2.AddAttribute(160, "Value", ViewModel.MedicareDetails.ReferenceNumber?.ToString());
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(161, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(162);
                        __builder2.AddAttribute(163, "Label", "Name");
                        __builder2.AddAttribute(164, "Value", ViewModel.MedicareDetails.Name?.ToString());
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(165, "\n                    ");
                        __builder2.OpenComponent<LabelAndValue>(166);
                        __builder2.AddAttribute(167, "Label", "Card expiry date");
                        // The expiry date is passed as the view model supplies it, with no date
                        // formatting here, unlike the date of birth rows.
                        __builder2.AddAttribute(168, "Value", ViewModel.MedicareDetails.ExpiryDate);
                        __builder2.CloseComponent();
                        // The card colour row appears only when the view model flag is set, even
                        // if CardColour has a value.
                        if (ViewModel.ShowMedicareCardColour) 
                        {
                            __builder2.OpenComponent<LabelAndValue>(169);
                            __builder2.AddAttribute(170, "Label", "Card colour");
                            __builder2.AddAttribute(171, "Value", ViewModel.MedicareDetails.CardColour);
                            __builder2.CloseComponent();
                        }
                        // Like the policy cover row, this answer is a fixed "Yes" and is shown
                        // only when the acceptance flag is set.
                        if (ViewModel.ShowMedicareCoveredAcceptance) 
                        {
                            __builder2.OpenComponent<LabelAndValue>(172);
                            __builder2.AddAttribute(173, "Label", "Are all people on the policy eligible for Medicare?");
                            __builder2.AddAttribute(174, "Value", "Yes");
                            __builder2.CloseComponent();
                        }
                    __builder2.CloseElement();
                __builder2.CloseElement();
            }
            // A null list and an empty list both hide the section, so no header or edit button
            // appears when there are no other people.
            if (ViewModel.OtherPeople != null && ViewModel.OtherPeople.Any()) 
            {
                __builder2.OpenElement(175, "div");
                __builder2.AddAttribute(176, "class", "section-container");
                    __builder2.OpenElement(178, "div");
                    __builder2.AddAttribute(179, "class", "section-header-container");
                        __builder2.AddMarkupContent(181, "<h3 class=\"font-title-2 section-header-title\">\n                        Other people covered by this policy\n                    </h3>\n                    ");
                        __builder2.OpenElement(182, "div");
                        __builder2.AddAttribute(183, "class", "section-header-button");
                            __builder2.OpenElement(185, "button");
                            __builder2.AddAttribute(186, "aria-label", "Edit Other people covered by this policy");
                            __builder2.AddAttribute(187, "title", "Edit Other people covered by this policy");
                            __builder2.AddAttribute(188, "class", "custom-label__button | u-focus-keyboard--button");
                            __builder2.AddAttribute(189, "type", "button");
                            __builder2.AddAttribute(190, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ViewModel.UpdateOtherPeopleCommand.ExecuteAsync(null)));
                                __builder2.OpenElement(192, "svg");
                                __builder2.AddAttribute(193, "alt");
                                __builder2.AddAttribute(194, "height", "20");
                                __builder2.AddAttribute(195, "width", "20");
                                    __builder2.OpenElement(197, "use");
                                    __builder2.AddAttribute(198, "href", AssetHelper.GetSvgPath("ui_edit"));
                                    __builder2.CloseElement();
                                __builder2.CloseElement();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                    __builder2.CloseElement();
                    // The counter starts at 1 so it can be used directly as the visible person
                    // number, and the list is read at i - 1. For example, with two people the loop
                    // reads indexes 0 and 1 and renders the headings "Person 1" and "Person 2".
                    for (var i = 1; i <= ViewModel.OtherPeople.Count; i++) 
                    {
                        var person = ViewModel.OtherPeople[i - 1];
                        // The same sequence numbers are reused on every loop pass, so Blazor
                        // matches each person block to the previous render by position rather than
                        // by identity.
                        __builder2.OpenElement(200, "div");
                        __builder2.AddAttribute(201, "class", "person-container");
                            __builder2.OpenElement(203, "h3");
                            __builder2.AddAttribute(204, "class", "font-body-medium");
                            __builder2.AddMarkupContent(206, "\n                            Person ");
                            __builder2.AddContent(207, i);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(208, "\n                        ");
                            __builder2.OpenElement(209, "div");
                            __builder2.AddAttribute(210, "class", "items-container");
                                __builder2.OpenComponent<LabelAndValue>(212);
                                __builder2.AddAttribute(213, "Label", Resources.Name);
                                __builder2.AddAttribute(214, "Value", person.Name);
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(215, "\n                            ");
                                __builder2.OpenComponent<LabelAndValue>(216);
                                __builder2.AddAttribute(217, "Label", Resources.DateOfBirth);
                                __builder2.AddAttribute(218, "Value", person.DateOfBirth?.ToString("dd/MM/yyyy"));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(219, "\n                            ");
                                __builder2.OpenComponent<LabelAndValue>(220);
                                __builder2.AddAttribute(221, "Label", "Gender");
                                __builder2.AddAttribute(222, "Value", person.Gender);
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(223, "\n                            ");
                                __builder2.OpenComponent<LabelAndValue>(224);
                                __builder2.AddAttribute(225, "Label", "Dependent child");
                                // Dependant status is a boolean and is shown as "Yes" or "No", so
                                // it never renders empty.
                                __builder2.AddAttribute(226, "Value", person.IsDependant ? "Yes" : "No");
                                __builder2.CloseComponent();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                __builder2.CloseElement();
            }
            // The income section needs both the tier list and the selected tier. If either is
            // null, the whole section, including the tier table, is left out.
            if (ViewModel.RebateIncomeDetails != null && ViewModel.IncomeTier != null) 
            {
                __builder2.OpenElement(227, "div");
                __builder2.AddAttribute(228, "class", "section-container");
                    __builder2.OpenElement(230, "div");
                    __builder2.AddAttribute(231, "class", "section-header-container");
                        __builder2.AddMarkupContent(233, "<h3 class=\"font-title-2 section-header-title\">\n                        Income threshold\n                    </h3>\n                    ");
                        __builder2.OpenElement(234, "div");
                        __builder2.AddAttribute(235, "class", "section-header-button");
                            __builder2.OpenElement(237, "button");
                            __builder2.AddAttribute(238, "aria-label", "Edit Income");
                            __builder2.AddAttribute(239, "title", "Edit Income");
                            __builder2.AddAttribute(240, "class", "custom-label__button | u-focus-keyboard--button");
                            __builder2.AddAttribute(241, "type", "button");
                            __builder2.AddAttribute(242, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ViewModel.UpdateIncomeCommand.ExecuteAsync(null)));
                                __builder2.OpenElement(244, "svg");
                                __builder2.AddAttribute(245, "alt");
                                __builder2.AddAttribute(246, "height", "20");
                                __builder2.AddAttribute(247, "width", "20");
                                    __builder2.OpenElement(249, "use");
                                    __builder2.AddAttribute(250, "href", AssetHelper.GetSvgPath("ui_edit"));
                                    __builder2.CloseElement();
                                __builder2.CloseElement();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(252, "\n                ");
                    __builder2.OpenElement(253, "table");
                        __builder2.OpenElement(255, "thead");
                            __builder2.OpenElement(257, "tr");
                                __builder2.OpenElement(259, "th");
                                __builder2.AddAttribute(260, "class", "font-subheadline");
                                __builder2.AddAttribute(261, "colspan", "2");
                                // The table heading joins the income type with a fixed suffix. For
                                // example, an IncomeType of "Family" gives "Family income
                                // thresholds".
                                __builder2.AddContent(263, ViewModel.RebateIncomeDetails?.IncomeType);
                                __builder2.AddContent(264, " income thresholds");
                                __builder2.CloseElement();
                            __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(265, "\n                    ");
                        __builder2.OpenElement(266, "tbody");
                            // One table row is written per tier, in the order Tiers yields them,
                            // with the tier title in the first column and its range description in
                            // the second.
                            foreach (var tier in ViewModel.RebateIncomeDetails.Tiers) 
                            {
                                __builder2.OpenElement(268, "tr");
                                    __builder2.OpenElement(270, "td");
                                    __builder2.AddAttribute(271, "class", "table-column-tier font-body-medium");
                                    __builder2.AddContent(273, tier.Title);
                                    __builder2.CloseElement();
                                    __builder2.AddMarkupContent(274, "\n                                ");
                                    __builder2.OpenElement(275, "td");
                                    __builder2.AddAttribute(276, "class", "table-column-range font-subheadline");
                                    __builder2.AddContent(278, tier.Description);
                                    __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                        __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(279, "\n                ");
                    __builder2.OpenElement(280, "div");
                    __builder2.AddAttribute(281, "class", "items-container");
                        __builder2.OpenComponent<LabelAndValue>(283);
                        __builder2.AddAttribute(284, "Label", "Income tier");
                        // Only the title of the chosen tier is shown below the table, and it is
                        // not highlighted inside the table.
                        __builder2.AddAttribute(285, "Value", ViewModel.IncomeTier?.Title);
                        __builder2.CloseComponent();
                    __builder2.CloseElement();
                __builder2.CloseElement();
            }
            // The privacy block shows only when privacy content exists. Its title is escaped text,
            // while its body is rendered as HTML.
            if (ViewModel.RebateDeclarationPrivacyContent != null) 
            {
                __builder2.OpenElement(286, "div");
                __builder2.AddAttribute(287, "class", "section-container");
                    __builder2.OpenElement(289, "h3");
                    __builder2.AddAttribute(290, "class", "font-title-2");
                    __builder2.AddContent(292, ViewModel.RebateDeclarationPrivacyContent.Title);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(293, "\n\n                ");
                    __builder2.OpenElement(294, "div");
                    __builder2.AddAttribute(295, "class", "font-subheadline content-card__content");
                    __builder2.AddContent(297, (MarkupString)ViewModel.RebateDeclarationPrivacyContent.Text);
                    __builder2.CloseElement();
                __builder2.CloseElement();
            }
            __builder2.OpenElement(298, "div");
            __builder2.AddAttribute(299, "class", "checkbox-container");
                // The checkbox is bound both ways. IsChecked reads the view model's flag, and
                // IsCheckedChanged writes the new value straight back, so the view model always
                // holds the latest choice when SubmitCommand runs.
                __builder2.OpenComponent<CheckBoxItem>(301);
                __builder2.AddAttribute(302, "IsChecked", ViewModel.RebateDeclarationAccepted);
                // Because the callback's receiver is this page, each toggle re-renders the page. A
                // stale error message stays visible until the view model clears it.
                __builder2.AddAttribute(303, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.RebateDeclarationAccepted = __value));
                __builder2.AddAttribute(304, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(305, "span");
                    __builder3.AddAttribute(306, "class", "font-subheadline");
                    __builder3.AddContent(308, Resources.IDeclareInformationCompleteAndCorrect);
                    __builder3.CloseElement();
                    }
                ));
                __builder2.CloseComponent();
                // The error span renders only for a non-empty message, so both null and an empty
                // string hide it.
                if (!string.IsNullOrEmpty(ViewModel.RebateDeclarationAcceptedErrorMessage)) 
                {
                    __builder2.OpenElement(309, "span");
                    __builder2.AddAttribute(310, "class", "font-subheadline error");
                    __builder2.AddContent(312, ViewModel.RebateDeclarationAcceptedErrorMessage);
                    __builder2.CloseElement();
                }
            __builder2.CloseElement();
        __builder2.CloseElement();
    }
}
