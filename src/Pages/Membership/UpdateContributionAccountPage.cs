/*
 * Renders a form for changing how contributions are paid, wrapped in BaseContentPage, with a tab
 * menu that switches between direct debit fields (name, BSB, number) and credit card fields
 * (holder name, number, expiry). Each field is two-way bound to
 * UpdateContributionAccountViewModel. Its error or success text and flags are read back from the
 * view model on each render, so validation lives there and not in this page. Extra blocks appear
 * only while their view model flags are true: the copy-from-benefit-account link, the
 * also-update-benefit tick box and the terms errors. Saving runs UpdateCommand through the base
 * page's update action, and the terms tick box runs AcceptTermsCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership;

/// <summary>
/// The page is served at this path, and ViewModel, which every binding below reads, comes from the
/// ViewModelComponent base.
/// </summary>
[Route("/Membership/updatecontributionaccount")]
public class UpdateContributionAccountPage : ViewModelComponent<UpdateContributionAccountViewModel>
{

    [Inject] private IJSRuntime JS { get; set; }

    /// <summary>
    /// Builds the tree by hand. Each sequence number is a fixed integer tied to one source position
    /// so the renderer can diff successive renders, which means numbers must stay unique and in
    /// order when elements are added. Blocks behind if statements keep their numbers whether or not
    /// they render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        __builder.AddAttribute(2, "Title", Resources.ContributionAccount);
        __builder.AddAttribute(3, "Subtitle", Resources.UpdateContributionAccount);
        // Passed as a delegate so BaseContentPage decides when to save; it leads to UpdateClicked
        // below.
        __builder.AddAttribute(4, "UpdateFunction", (Func<Task>)(UpdateClicked));
        __builder.AddAttribute(5, "AddContainerGap", true);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)((__builder2) =>
        {
            // Generic over AccountType: each TabMenuItem below carries an AccountType Value, and
            // the menu's SelectedValue is bound to ViewModel.CurrentAccountType.
            __builder2.OpenComponent<TabMenu<AccountType>>(7);
            __builder2.AddAttribute(8, "AriaLabel", "Contribution Payment Method");
            __builder2.AddAttribute(9, "SelectedValue", ViewModel.CurrentAccountType);

            // Two-way binding: when the menu reports a new AccountType, the lambda stores it on
            // the view model, and the last argument is the current value. Because the callback is
            // created with this as receiver, the page re-renders after the handler runs.
            __builder2.AddAttribute(10, "SelectedValueChanged",
                    EventCallback.Factory.Create<AccountType>((object)this, EventCallback.Factory.CreateInferred<AccountType>(this, __value => ViewModel.CurrentAccountType = __value,
                    ViewModel.CurrentAccountType)));

            __builder2.AddAttribute(11, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<TabMenuItem<AccountType>>(12);
                __builder3.AddAttribute(13, "Title", Resources.DebitAccount);
                __builder3.AddAttribute(14, "Value", AccountType.DebitAccount);
                __builder3.AddAttribute(15, "ChildContent", (RenderFragment)((__builder4) =>
                {
                    // The link shows only while ShowMakeSameBenefitLabel is true, and its button
                    // hands clicks to MakeSameBenefitAccountCommand, so what gets copied is
                    // decided in the view model.
                    if (ViewModel.ShowMakeSameBenefitLabel)
                    {
                        // The arrow icon is built on each render of this tab content, at 24 by 24.
                        var img = AssetHelper.GetSvgImg("ui_link_arrow", null, null, 24, 24);

                        __builder4.OpenElement(16, "div");
                        __builder4.AddAttribute(17, "class", "link-container");
                        __builder4.AddAttribute(18, "b-w9obqzo1e4");

                        __builder4.OpenComponent<Button>(19);
                        __builder4.AddAttribute(20, "IconLeft", img);

                        __builder4.AddAttribute(21, "title", Resources.MakeTheSameAsMyBenefitAccountDetails);

                        __builder4.AddAttribute(22, "Command", ViewModel.MakeSameBenefitAccountCommand);
                        __builder4.AddAttribute(23, "style", ButtonStyle.Arrow);
                        __builder4.AddAttribute(24, "IconClass", "icon-input");
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                    // IsError is true whenever DDAccountNameErrorMessage holds non-whitespace
                    // text, so clearing that message in the view model is what removes the error
                    // state. The same rule holds for the account number field.
                    __builder4.OpenComponent<TextField>(25);
                    __builder4.AddAttribute(26, "Label", Resources.DDAccountName);
                    __builder4.AddAttribute(27, "InfoText", ViewModel.DDAccountNameErrorMessage);
                    __builder4.AddAttribute(28, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DDAccountNameErrorMessage));

                    __builder4.AddAttribute(29, "Value", ViewModel.DDAccountName);
                    __builder4.AddAttribute(30, "ValueChanged",
                            EventCallback.Factory.Create<string>((object)this, EventCallback.Factory.CreateInferred<string>(this, __value => ViewModel.DDAccountName = __value,
                            ViewModel.DDAccountName)));
                    __builder4.CloseComponent();

                    __builder4.AddMarkupContent(31, "\n\n            ");
                    __builder4.OpenComponent<TextField>(32);
                    __builder4.AddAttribute(33, "Label", Resources.DDAccountBsb);
                    // The mask has six # slots, split three and three by a hyphen.
                    __builder4.AddAttribute(34, "Mask", "###-###");
                    // InfoText prefers the error. With no error and a success message "ok", it
                    // shows "ok" with IsSuccess true and IsError false. With both messages set, it
                    // shows the error, and IsSuccess and IsError are both true because each flag
                    // checks only its own message.
                    __builder4.AddAttribute(35, "InfoText", string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbErrorMessage) ? ViewModel.DDAccountBsbSuccessMessage : ViewModel.DDAccountBsbErrorMessage);

                    __builder4.AddAttribute(36, "IsSuccess", !string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbSuccessMessage));
                    __builder4.AddAttribute(37, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbErrorMessage));
                    __builder4.AddAttribute(38, "Value", ViewModel.DDAccountBsb);
                    __builder4.AddAttribute(39, "ValueChanged",
                            EventCallback.Factory.Create<string>((object)this, EventCallback.Factory.CreateInferred<string>(this, __value => ViewModel.DDAccountBsb = __value,
                            ViewModel.DDAccountBsb)));
                    __builder4.CloseComponent();

                    __builder4.AddMarkupContent(40, "\n\n            ");
                    __builder4.OpenComponent<TextField>(41);
                    __builder4.AddAttribute(42, "Label", Resources.DDAccountNumber);
                    __builder4.AddAttribute(43, "InfoText", ViewModel.DDAccountNumberErrorMessage);
                    __builder4.AddAttribute(44, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DDAccountNumberErrorMessage));
                    __builder4.AddAttribute(45, "Value", ViewModel.DDAccountNumber);
                    __builder4.AddAttribute(46, "ValueChanged",
                           EventCallback.Factory.Create<string>((object)this, EventCallback.Factory.CreateInferred<string>(this, __value => ViewModel.DDAccountNumber = __value,
                           ViewModel.DDAccountNumber)));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();

                // The second tab is keyed by AccountType.CreditCard and uses the same
                // bind-and-report pattern as the debit tab.
                __builder3.OpenComponent<TabMenuItem<AccountType>>(47);
                __builder3.AddAttribute(48, "Title", Resources.CreditCard);
                __builder3.AddAttribute(49, "Value", AccountType.CreditCard);
                __builder3.AddAttribute(50, "ChildContent", (RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<TextField>(51);
                    __builder4.AddAttribute(52, "Label", Resources.CardHolderName);
                    __builder4.AddAttribute(53, "InfoText", ViewModel.CreditCardHolderNameErrorMessage);
                    __builder4.AddAttribute(54, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardHolderNameErrorMessage));

                    __builder4.AddAttribute(55, "Value", ViewModel.CreditCardHolderName);
                    __builder4.AddAttribute(56, "ValueChanged",
                            EventCallback.Factory.Create<string>((object)this, EventCallback.Factory.CreateInferred<string>(this, __value => ViewModel.CreditCardHolderName = __value,
                            ViewModel.CreditCardHolderName)));
                    __builder4.CloseComponent();

                    __builder4.AddMarkupContent(57, "\n\n                ");
                    __builder4.OpenComponent<TextField>(58);
                    __builder4.AddAttribute(59, "Label", Resources.CreditCardNumber);
                    // Sixteen # slots in four groups of four.
                    __builder4.AddAttribute(60, "Mask", "#### #### #### ####");
                    __builder4.AddAttribute(61, "InfoText", ViewModel.CreditCardNumberErrorMessage);
                    __builder4.AddAttribute(62, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardNumberErrorMessage));
                    // The entry icon follows ViewModel.CreditCardType, so whatever card type the
                    // view model holds is shown in the number field.
                    __builder4.AddAttribute(63, "EntryIconType", ViewModel.CreditCardType);
                    __builder4.AddAttribute(64, "Value", ViewModel.CreditCardNumber);
                    __builder4.AddAttribute(65, "ValueChanged",
                            EventCallback.Factory.Create<string>((object)this, EventCallback.Factory.CreateInferred<string>(this, __value => ViewModel.CreditCardNumber = __value,
                            ViewModel.CreditCardNumber)));
                    __builder4.CloseComponent();

                    __builder4.AddMarkupContent(66, "\n\n                ");
                    __builder4.OpenComponent<TextField>(67);
                    __builder4.AddAttribute(68, "Label", Resources.CreditCardExpiryDate);
                    // Four # slots, split two and two around a slash.
                    __builder4.AddAttribute(69, "Mask", "##/##");
                    __builder4.AddAttribute(70, "InfoText", ViewModel.CreditCardExpiryDateErrorMessage);
                    __builder4.AddAttribute(71, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardExpiryDateErrorMessage));
                    __builder4.AddAttribute(72, "Value", ViewModel.CreditCardExpiryDate);
                    __builder4.AddAttribute(73, "ValueChanged",
                            EventCallback.Factory.Create<string>((object)this, EventCallback.Factory.CreateInferred<string>(this, __value => ViewModel.CreditCardExpiryDate = __value,
                            ViewModel.CreditCardExpiryDate)));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();

            // Shown only while ShowAlsoUpdateBenefitTickBox is true. Its checked state binds
            // straight to HasAcceptedUpdateBenefitAccount, unlike the terms box below.
            if (ViewModel.ShowAlsoUpdateBenefitTickBox)
            {
                __builder2.OpenComponent<CheckBoxItem>(74);

                __builder2.AddAttribute(75, "IsChecked", ViewModel.HasAcceptedUpdateBenefitAccount);
                __builder2.AddAttribute(76, "IsCheckedChanged",
                        EventCallback.Factory.Create<bool>((object)this, EventCallback.Factory.CreateInferred<bool>(this, __value => ViewModel.HasAcceptedUpdateBenefitAccount = __value,
                        ViewModel.HasAcceptedUpdateBenefitAccount)));

                __builder2.AddAttribute(77, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenElement(78, "span");
                    __builder3.AddAttribute(79, "class", "font-subheadline");
                    __builder3.AddAttribute(80, "b-w9obqzo1e4");
                    __builder3.AddContent(81, Resources.AlsoUpdateBenefitAccountDetails);
                    __builder3.CloseElement();
                }));

                __builder2.CloseComponent();
            }

            // Groups the terms tick box and its two possible error lines inside one span.
            __builder2.OpenElement(82, "span");
            __builder2.AddAttribute(83, "b-w9obqzo1e4");
            __builder2.OpenComponent<CheckBoxItem>(84);
            __builder2.AddAttribute(85, "IsChecked", ViewModel.HasAcceptedTerms);
            // The new checked state is not written to HasAcceptedTerms here but passed to
            // AcceptTermsCommand, so IsChecked on the next render reflects whatever the command
            // leaves in HasAcceptedTerms.
            __builder2.AddAttribute(86, "IsCheckedChanged", EventCallback.Factory.Create<bool>((object)this, new Action<bool>(CheckboxChangedHandler)));

            // The tick box's link runs ViewTermsAndConditionsCommand with a null parameter and
            // returns its task.
            __builder2.AddAttribute(87, "LinkFunction", (Func<Task>)(() => ViewModel.ViewTermsAndConditionsCommand.ExecuteAsync(null)));
            __builder2.AddAttribute(88, "LinkText", Resources.TermsAndConditionsLinkTextInUpdateContributionAccount);
            __builder2.AddAttribute(89, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.OpenElement(90, "span");
                __builder3.AddAttribute(91, "class", "font-subheadline");
                __builder3.AddAttribute(92, "b-w9obqzo1e4");
                __builder3.AddContent(93, Resources.IAgreeToTheDirectDebitTermsPrefix);
                __builder3.CloseElement();
            }));
            __builder2.CloseComponent();
            // Repeats the link text as plain content rather than a link, joined to the prefix by
            // one space. This error and the one below both render if both flags are true.
            if (ViewModel.ShowYouMustAgreeTermConditionErrror)
            {
                __builder2.OpenElement(94, "span");
                __builder2.AddAttribute(95, "class", "font-subheadline error");
                __builder2.AddAttribute(96, "b-w9obqzo1e4");
                __builder2.AddContent(97, Resources.YouMustAgreeToThe);
                __builder2.AddContent(98, " ");
                __builder2.AddContent(99, Resources.TermsAndConditionsLinkTextInUpdateContributionAccount);
                __builder2.CloseElement();
            }

            if (ViewModel.ShowPleaseReadTermConditionErrror)
            {
                __builder2.OpenElement(100, "span");
                __builder2.AddAttribute(101, "class", "font-subheadline error");
                __builder2.AddAttribute(102, "b-w9obqzo1e4");
                __builder2.AddContent(103, Resources.PleaseReadThe);
                __builder2.AddContent(104, " ");
                __builder2.AddContent(105, Resources.TermsAndConditionsLinkTextInUpdateContributionAccount);
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Awaited, so the UpdateFunction handed to BaseContentPage finishes only after UpdateCommand
    /// does.
    /// </summary>
    async Task UpdateClicked() => await ViewModel.UpdateCommand.ExecuteAsync(null);
    /// <summary>
    /// Runs synchronously; the boolean is the tick box's new state.
    /// </summary>
    void CheckboxChangedHandler(bool e) => ViewModel.AcceptTermsCommand.Execute(e);
}
