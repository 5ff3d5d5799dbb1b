/*
 * Renders the review step for adding people to a cover by building the render tree by hand from
 * the view model's state. When the view model reports a successful update, a content page with a
 * confirmation dialog and up to three alerts replaces the flow page. Otherwise a flow page wraps
 * the review content, a declaration checkbox and a Next action that hands off to the view model's
 * NextCommand. The input handlers write straight into the view model: the declaration flag, the
 * Medicare eligibility answer and the ids of people asking for a new card. Each handler also
 * clears the matching error text, so the error disappears on the next render.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Alert = MobileHealthFund.Web.Shared.Alert;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople;

[Route("/membership/addpeople/addpeoplereview")]
[Layout(typeof(MenuLayout))]
public class AddPeopleReviewPage : ViewModelComponent<AddPeopleReviewViewModel>
{
    [Inject]
    private IJSRuntime jsRuntime { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The success branch returns early, so the flow page and the review content are not
        // rendered once the update has succeeded. The two branches use separate sequence ranges
        // (0–4 and 10–21), so the renderer's diffing does not confuse one tree with the other when
        // the view switches.
        if (ViewModel.SuccessUpdated)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            builder.AddAttribute(3, "ContentPaddingDisabled", true);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildSuccessDialog);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<BaseFlowPage>(10);
        builder.AddAttribute(11, "ViewModel", (BaseViewModel)ViewModel);
        builder.AddAttribute(12, "NextCommand", new Func<Task>(Next));
        builder.AddAttribute(13, "DisablePadding", true);
        builder.AddAttribute(14, "ShowSignInHelpMessage", false);
        builder.AddAttribute(15, "ForceShowBackButton", true);
        builder.AddAttribute(16, "HiddenStepBar", true);
        // The accepted flag and its error text are read from the view model on every render.
        // HasAcceptedChangedHandler writes them back, so the checkbox state follows the view model
        // and is not held in this component.
        builder.AddAttribute(17, "HasAccepted", ViewModel.HasAcceptedTerm);
        builder.AddAttribute(18, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedChangedHandler));
        builder.AddAttribute(19, "DeclareText", Resources.AddPeopleIHaveReadAndReviewedMessage);
        builder.AddAttribute(20, "HasAcceptedErrorMessage", ViewModel.YouMustConfirmDeclarationBeforeProceeding);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)BuildReviewContent);
        builder.CloseComponent();
    }

    private void BuildSuccessDialog(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BaseDialog>(0);
        builder.AddAttribute(1, "ReduceButtonTopPading", true);
        builder.AddAttribute(2, "PaddingForSubText", true);
        builder.AddAttribute(3, "ShowContent", true);
        builder.AddAttribute(4, "Buttontext", Resources.BackToPeopleCovered);
        // The dialog button runs the view model's command directly; this page adds no handler of
        // its own for returning to the covered-people list.
        builder.AddAttribute(5, "Command", ViewModel.BackToPeopleCoveredCommand);
        builder.AddAttribute(6, "ArrowIconOnLeft", false);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildSuccessContent);
        builder.CloseComponent();
    }

    private void BuildSuccessContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "success-content");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "success-title-content");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "font-title-2 title");
        // SuccessTitle is cast to MarkupString, so it is inserted as raw HTML instead of encoded
        // text.
        builder.AddContent(6, (MarkupString)ViewModel.SuccessTitle);
        builder.CloseElement();

        builder.AddMarkupContent(7, "\n");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "font-subheadline subtext");
        builder.OpenComponent<MarkdownLabel>(10);
        builder.AddAttribute(11, "Markdown", ViewModel.SuccessSubTitle);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();

        builder.AddMarkupContent(12, "\n");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "alert-div-contanier");

        // The three alerts are independent, so anywhere from zero to three appear, always in this
        // order: next payment, non-dependant rebate, then arrears.
        if (ViewModel.ShowNextPaymentMessage)
        {
            builder.OpenComponent<Alert>(15);
            builder.AddAttribute(16, "MarkDownMessage", ViewModel.NextPaymentAmountText);
            builder.AddAttribute(17, "Style", AlertStyle.Info);
            builder.CloseComponent();
        }

        if (ViewModel.ShouldShowNonDependantWarning)
        {
            builder.OpenComponent<Alert>(18);
            builder.AddAttribute(19, "MarkDownMessage", Resources.AddPeopleNonDependantRebateWarningMessage);
            builder.AddAttribute(20, "Style", AlertStyle.Info);
            builder.CloseComponent();
        }

        // The arrears alert is shown only when ArrearText is non-empty. It is the only alert here
        // that uses the warning style and passes IsArrearAmount.
        if (!string.IsNullOrEmpty(ViewModel.ArrearText))
        {
            builder.OpenComponent<Alert>(21);
            builder.AddAttribute(22, "PaymentAmount", ViewModel.IsArrearAmount);
            builder.AddAttribute(23, "MarkDownMessage", ViewModel.ArrearText);
            builder.AddAttribute(24, "Style", AlertStyle.Warning);
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildReviewContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content-container");

        // One summary card is rendered per entry in CoverChanges. Every card shares sequence
        // number 2, which is allowed inside a loop; the renderer matches the cards by position.
        foreach (var coverDetail in ViewModel.CoverChanges)
        {
            builder.OpenComponent<AddPeopleSummaryCard>(2);
            builder.AddAttribute(3, "AddMembershipPeopleCoverDetail", coverDetail);
            builder.CloseComponent();
        }

        builder.OpenElement(4, "div");
        // Content.Text is also rendered as raw HTML through the MarkupString cast.
        builder.AddContent(5, (MarkupString)ViewModel.Content.Text);
        builder.CloseElement();

        builder.AddMarkupContent(6, "\n");

        builder.OpenElement(7, "div");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "font-subheadline");
        builder.AddContent(10, Resources.AllPeopleCoveredUnderThisPolicyAreEligibleForMedicare);
        builder.CloseElement();

        builder.AddMarkupContent(11, "\n");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "selection");

        builder.OpenElement(14, "input");
        builder.AddAttribute(15, "type", "radio");
        builder.AddAttribute(16, "name", "HaveMedicare");
        builder.AddAttribute(17, "class", "radio-field selection-child");
        builder.AddAttribute(18, "id", "1");
        builder.AddAttribute(19, "Value", "Yes");
        // Each radio's checked state comes from an explicit comparison with true or false. When
        // the value is null, neither comparison holds, so both radios stay unchecked until the
        // user answers.
        builder.AddAttribute(20, "checked", ViewModel.AllMembersEligibleForMedicare == true);
        // The change handler ignores the event payload. Each radio passes its own fixed value, so
        // picking "Yes" always stores true.
        builder.AddAttribute(21, "onchange", EventCallback.Factory.Create(this, () => HaveMedicare(true)));
        builder.CloseElement();

        builder.OpenElement(22, "label");
        builder.AddAttribute(23, "class", "font-body-medium selection-child");
        builder.AddAttribute(24, "for", "1");
        builder.AddContent(25, Resources.Yes);
        builder.CloseElement();

        builder.OpenElement(26, "input");
        builder.AddAttribute(27, "type", "radio");
        builder.AddAttribute(28, "name", "HaveMedicare");
        builder.AddAttribute(29, "class", "radio-field selection-child");
        builder.AddAttribute(30, "id", "2");
        builder.AddAttribute(31, "Value", "No");
        builder.AddAttribute(32, "checked", ViewModel.AllMembersEligibleForMedicare == false);
        builder.AddAttribute(33, "onchange", EventCallback.Factory.Create(this, () => HaveMedicare(false)));
        builder.CloseElement();

        builder.OpenElement(34, "label");
        builder.AddAttribute(35, "class", "font-body-medium selection-child");
        builder.AddAttribute(36, "for", "2");
        builder.AddContent(37, Resources.No);
        builder.CloseElement();

        builder.CloseElement();

        if (ViewModel.ShowRebateMessage)
        {
            builder.OpenComponent<Alert>(38);
            builder.AddAttribute(39, "MarkDownMessage", Resources.AddingNewPeopleToYourCoverWhoAreNot);
            builder.AddAttribute(40, "HasIcon", false);
            builder.AddAttribute(41, "Style", AlertStyle.Info);
            builder.CloseComponent();
        }

        // The eligibility error shows only while its text is non-empty. HaveMedicare clears the
        // text, so choosing either radio hides the error on the next render.
        if (!string.IsNullOrEmpty(ViewModel.PleaseConfirmEligibility))
        {
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "font-subheadline error-color");
            builder.AddContent(44, ViewModel.PleaseConfirmEligibility);
            builder.CloseElement();
        }

        builder.CloseElement();

        // The card request section renders only when the list exists and has at least one entry.
        // In each entry, Item1 is the person id passed to the checkbox and Item2 is the label
        // text.
        if (ViewModel.MembersRequestingCards != null && ViewModel.MembersRequestingCards.Count > 0)
        {
            builder.OpenElement(45, "div");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "font-title-2 div-title");
            builder.AddContent(48, Resources.RequestANewCard);
            builder.CloseElement();

            builder.AddMarkupContent(49, "\n");

            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "font-subheadline");
            builder.AddContent(52, Resources.RequestANewCardMessage);
            builder.CloseElement();

            foreach (var member in ViewModel.MembersRequestingCards)
            {
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "declare_span");

                builder.OpenElement(55, "span");
                builder.AddAttribute(56, "class", "checkbox-container ");

                builder.OpenComponent<CheckBoxItem>(57);
                // The checkbox reports a (person id, checked) pair, and HasRequestCard uses it to
                // update MembersRequestingCardsRequest. The list shown here and the list of
                // requested ids are separate collections.
                builder.AddAttribute(58, "IsCheckedChangedWithValue", EventCallback.Factory.Create<(int, bool)>(this, HasRequestCard));
                builder.AddAttribute(59, "personId", member.Item1);
                builder.AddAttribute(60, "UseBlockDisplayForLabel", true);
                builder.AddAttribute(61, "ChildContent", (RenderFragment)(labelBuilder =>
                {
                    labelBuilder.OpenElement(62, "span");
                    labelBuilder.AddAttribute(63, "class", "font-subheadline");
                    labelBuilder.AddContent(64, member.Item2);
                    labelBuilder.CloseElement();
                }));
                builder.CloseComponent();

                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The flow page's Next button calls this. It passes a null parameter to the view model
    /// command, which decides what happens next.
    /// </summary>
    async Task Next()
    {
        await ViewModel.NextCommand.ExecuteAsync(null);
    }

    /// <summary>
    /// Only accepting the declaration clears its error text. Unchecking the box stores false but
    /// leaves the error text as it was.
    /// </summary>
    private void HasAcceptedChangedHandler(bool e)
    {
        ViewModel.HasAcceptedTerm = e;
        if (e)
        {
            ViewModel.YouMustConfirmDeclarationBeforeProceeding = string.Empty;
        }
    }

    /// <summary>
    /// Answering either way clears the eligibility error. For example, picking "No" stores false
    /// and empties PleaseConfirmEligibility, so the error line disappears.
    /// </summary>
    public void HaveMedicare(bool value)
    {
        ViewModel.AllMembersEligibleForMedicare = value;
        ViewModel.PleaseConfirmEligibility = string.Empty;
    }

    /// <summary>
    /// Adds the person's id when the box is checked and removes it when unchecked. The Contains
    /// check keeps duplicates out: checking person 5 twice leaves a single 5 in the list.
    /// Unchecking an id that is not in the list leaves the list unchanged.
    /// </summary>
    private void HasRequestCard((int PersonId, bool IsChecked) value)
    {
        if (value.IsChecked)
        {
            if (!ViewModel.MembersRequestingCardsRequest.Contains(value.PersonId))
            {
                ViewModel.MembersRequestingCardsRequest.Add(value.PersonId);
            }
        }
        else
        {
            ViewModel.MembersRequestingCardsRequest.Remove(value.PersonId);
        }
    }
}
