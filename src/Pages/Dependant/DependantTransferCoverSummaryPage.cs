/*
 * Renders the review step for transferring a dependant's cover: a review animation, the
 * dependant's name, and contact fields whose edit icons each run a matching view model command.
 * Address, cover type and start date appear only when ShowAddressAndCoverDetails is true. A
 * consent checkbox with its error text appears only when ShowConsent is true. Everything sits
 * inside BaseFlowPage, whose next action runs the view model's SubmitCommand through Submit, and
 * the checkbox writes its state straight back into the view model.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant;

[Route("/dependant/TransferCoverSummary")]
public class DependantTransferCoverSummaryPage : ViewModelComponent<DependantTransferCoverSummaryViewModel>
{
    /// <summary>
    /// Formats the optional start date as a two-digit day, the abbreviated month name and a
    /// four-digit year, with month names from the current culture; when CoverStartDate is null the
    /// null-conditional stops before ToString and the label receives null.
    /// </summary>
    private string StartDateString => ViewModel.TransferCoverDetails.CoverStartDate?.ToString("dd MMM yyyy");

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The integer in each builder call is a sequence number that the renderer uses to match
        // frames between renders, so each call site keeps its own fixed number, even inside
        // branches that are skipped.
        builder.OpenComponent<BaseFlowPage>(0);
        builder.AddAttribute(1, "ViewModel", ViewModel);
        builder.AddAttribute(2, "NextCommand", new Func<Task>(Submit));
        builder.AddAttribute(3, "ShowSignInHelpMessage", false);
        builder.AddAttribute(4, "AddTopMargin", true);
        builder.AddAttribute(5, "AddBottomMargin", true);
        // This fragment runs whenever BaseFlowPage renders its child content, so every flag and
        // value below is read from the view model at that moment.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(7, "div");
            content.AddAttribute(8, "class", "review-image-div lottie-animation__container");
            content.AddAttribute(9, "b-cocxtod97l");
            content.OpenComponent<Animation>(10);
            content.AddAttribute(11, "Autoplay", true);
            content.AddAttribute(12, "Delay", 200);
            content.AddAttribute(13, "AnimationName", "review");
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(15, "\n\n    ");

            content.OpenComponent<CustomLabel>(16);
            content.AddAttribute(17, "Label", Resources.TransferringDependant);
            content.AddAttribute(18, "Value", ViewModel.TransferCoverDetails.Person.FullName);
            content.CloseComponent();
            content.AddMarkupContent(19, "\n    ");

            content.OpenComponent<CustomLabel>(20);
            content.AddAttribute(21, "Label", Resources.PhoneNumber);
            content.AddAttribute(22, "Value", ViewModel.TransferCoverDetails.PhoneNumber);
            content.AddAttribute(23, "EntryIconType", EntryIconType.Edit);
            // The lambda reads ViewModel.UpdatePhoneNumberCommand when the icon is used, not when
            // the page renders, so it runs whatever command the view model holds at click time.
            content.AddAttribute(24, "Function", new Func<Task>(() => ViewModel.UpdatePhoneNumberCommand.ExecuteAsync()));
            content.CloseComponent();
            content.AddMarkupContent(25, "\n    ");

            content.OpenComponent<CustomLabel>(26);
            content.AddAttribute(27, "Label", Resources.Email);
            content.AddAttribute(28, "Value", ViewModel.TransferCoverDetails.EmailOrEmpty);
            content.AddAttribute(29, "EntryIconType", EntryIconType.Edit);
            content.AddAttribute(30, "Function", new Func<Task>(() => ViewModel.UpdateEmailCommand.ExecuteAsync()));
            content.CloseComponent();

            // When this flag is false, none of the three labels or their edit actions are
            // rendered.
            if (ViewModel.ShowAddressAndCoverDetails)
            {
                content.OpenComponent<CustomLabel>(31);
                content.AddAttribute(32, "Label", Resources.TransferDependantCoverAddress);
                content.AddAttribute(33, "Value", ViewModel.TransferCoverDetails.Address.Formatted);
                content.AddAttribute(34, "EntryIconType", EntryIconType.Edit);
                content.AddAttribute(35, "Function", new Func<Task>(() => ViewModel.UpdateAddressCommand.ExecuteAsync()));
                content.CloseComponent();
                content.AddMarkupContent(36, "\n    ");

                content.OpenComponent<CustomLabel>(37);
                content.AddAttribute(38, "Label", Resources.CoverType);
                content.AddAttribute(39, "Value", ViewModel.TransferCoverDetails.CoverTypeOrEmpty);
                content.AddAttribute(40, "EntryIconType", EntryIconType.Edit);
                content.AddAttribute(41, "Function", new Func<Task>(() => ViewModel.UpdateCoverTypeCommand.ExecuteAsync()));
                content.CloseComponent();
                content.AddMarkupContent(42, "\n    ");

                content.OpenComponent<CustomLabel>(43);
                content.AddAttribute(44, "Label", Resources.CoverStartDate);
                content.AddAttribute(45, "Value", StartDateString);
                content.AddAttribute(46, "EntryIconType", EntryIconType.Edit);
                content.AddAttribute(47, "Function", new Func<Task>(() => ViewModel.UpdateCoverStartDateCommand.ExecuteAsync()));
                content.CloseComponent();
            }

            if (ViewModel.ShowConsent)
            {
                // This span wraps both the checkbox and its optional error message, and it closes
                // only after the error branch below.
                content.OpenElement(48, "span");
                content.AddAttribute(49, "class", "checkbox-container");
                content.AddAttribute(50, "b-cocxtod97l");
                content.OpenComponent<CheckBoxItem>(51);
                content.AddAttribute(52, "IsChecked", ViewModel.HasAcceptedConsent);
                // The checkbox displays ViewModel.HasAcceptedConsent, so on the next render it
                // shows whatever value the handler stored.
                content.AddAttribute(53, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedConsentChangedHandler));
                content.AddAttribute(54, "ChildContent", (RenderFragment)(checkBoxContent =>
                {
                    checkBoxContent.OpenElement(55, "span");
                    checkBoxContent.AddAttribute(56, "class", "font-subheadline");
                    checkBoxContent.AddAttribute(57, "b-cocxtod97l");
                    checkBoxContent.AddContent(58, Resources.IProvideConsentTransferDependantContact);
                    checkBoxContent.CloseElement();
                }));
                content.CloseComponent();

                // A null or empty message renders no error span at all, so clearing the message
                // removes the element rather than leaving an empty line.
                if (!string.IsNullOrEmpty(ViewModel.ConsentErrorMessage))
                {
                    content.OpenElement(59, "span");
                    content.AddAttribute(60, "class", "font-subheadline error");
                    content.AddAttribute(61, "b-cocxtod97l");
                    content.AddContent(62, ViewModel.ConsentErrorMessage);
                    content.CloseElement();
                }

                content.CloseElement();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The page makes no checks of its own before it runs the command.
    /// </summary>
    private async Task Submit() => await ViewModel.SubmitCommand.ExecuteAsync();
    private void HasAcceptedConsentChangedHandler(bool e)
    {
        ViewModel.HasAcceptedConsent = e;
    }
}
