/*
 * Shows the last step of document submission in one of two states, chosen on each render by
 * whether the view model's DocumentSubmissionResponse is null. While it is null, a review form
 * shows the membership ID and reference, a checkbox for an email receipt, and an email field; Next
 * runs SubmitCommand. Once a response exists, the page shows a confirmation dialog with the
 * reference text and a button to start another submission.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;
using MobileHealthFund.Web.Shared;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;

namespace MobileHealthFund.Web.Pages.SubmitDocument
{
    [Route("/submitdocument/documentsummary")]
    [Layout(typeof(MenuLayout))]
    public class DocumentSummaryPage : ViewModelComponent<DocumentSummaryViewModel>
    {
        private bool IsChecked { get; set; }

        private async Task Next()
        {
            // Next only forwards to SubmitCommand. Validation and submission are left to the view
            // model.
            await ViewModel.SubmitCommand.ExecuteAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // A null response means nothing has been submitted yet, so the review form is shown.
            if (ViewModel.DocumentSubmissionResponse == null)
            {
                __builder.OpenComponent<BaseFlowPage>(0);
                __builder.AddAttribute(1, "ViewModel", ViewModel);
                __builder.AddAttribute(2, "NextCommand", (Func<Task>)Next);
                // DisablePadding is set on this flow page, unlike the other steps.
                __builder.AddAttribute(3, "DisablePadding", true);
                __builder.AddAttribute(4, "ShowSignInHelpMessage", false);
                __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenElement(6, "div");
                    __builder2.AddAttribute(7, "id", "top-container");
                    __builder2.AddAttribute(8, "class", "c1");
                    __builder2.OpenElement(10, "div");
                    __builder2.AddAttribute(11, "class", "review-image-div");
                    __builder2.OpenComponent<Animation>(13);
                    __builder2.AddAttribute(14, "Autoplay", true);
                    __builder2.AddAttribute(15, "Delay", 200);
                    __builder2.AddAttribute(16, "AnimationName", "review");
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(18, "\n\n            ");

                    __builder2.OpenComponent<LabelAndValue>(19);
                    __builder2.AddAttribute(20, "Label", Resources.MembershipId);
                    __builder2.AddAttribute(21, "Value", ViewModel.Model.MembershipIdString);
                    __builder2.AddAttribute(22, "BorderTop", false);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(23, "\n\n            ");

                    __builder2.OpenComponent<LabelAndValue>(24);
                    __builder2.AddAttribute(25, "Label", Resources.Reference);
                    // A blank or whitespace-only reference is shown as Resources.EmptyIndicator
                    // instead of an empty value.
                    __builder2.AddAttribute(26, "Value", string.IsNullOrWhiteSpace(ViewModel.Model.Reference) ? Resources.EmptyIndicator : ViewModel.Model.Reference);
                    __builder2.AddAttribute(27, "BorderBottom", true);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(28, "\n\n            ");

                    __builder2.OpenComponent<CheckBoxField>(29);
                    __builder2.AddAttribute(30, "Label", Resources.SendEmailReceipt);
                    __builder2.AddAttribute(31, "IsChecked", ViewModel.SendEmail);
                    // Toggling the checkbox writes SendEmail. The callback's receiver is this
                    // page, so it re-renders, and the email field below shows or hides with no
                    // other code.
                    __builder2.AddAttribute(32, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.SendEmail = __value));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(33, "\n\n            ");

                    __builder2.OpenElement(34, "div");
                    // When SendEmail is false the style becomes "display: none"; when true it is
                    // "display: " with an empty value, which leaves the default display. The field
                    // stays in the render tree either way, so a typed address remains in
                    // Model.EmailAddress while hidden.
                    __builder2.AddAttribute(35, "style", "display: " + (ViewModel.SendEmail ? "" : "none"));
                    __builder2.OpenComponent<TextField>(37);
                    __builder2.AddAttribute(38, "Label", Resources.Email);
                    __builder2.AddAttribute(39, "EntryIconType", EntryIconType.Email);
                    __builder2.AddAttribute(40, "InfoText", Resources.SubmitDocumentSummaryEmailInfoText);
                    __builder2.AddAttribute(41, "Value", ViewModel.Model.EmailAddress);
                    __builder2.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => ViewModel.Model.EmailAddress = __value));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
                // Returning here keeps the confirmation branch from also being rendered.
                return;
            }

            // This branch runs once DocumentSubmissionResponse is non-null. Its sequence numbers
            // start where the form's end, so both branches keep distinct numbers.
            __builder.OpenComponent<BaseContentPage>(43);
            __builder.AddAttribute(44, "ViewModel", ViewModel);
            __builder.AddAttribute(45, "SubtitleDisabled", true);
            __builder.AddAttribute(46, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<BaseDialog>(47);
                __builder2.AddAttribute(48, "MainText", Resources.DocumentSubmittedText);
                __builder2.AddAttribute(49, "Subtext", ViewModel.ReferenceText);
                __builder2.AddAttribute(50, "Buttontext", Resources.SubmitAnotherDocument);
                // Submitting another document is left entirely to SubmitAnotherDocumentCommand.
                __builder2.AddAttribute(51, "Command", ViewModel.SubmitAnotherDocumentCommand);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
