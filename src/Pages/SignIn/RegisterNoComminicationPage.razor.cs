/*
 * Renders a registration step made only of text from Resources inside BaseFlowPage: a title, an
 * alert SvgImage, an explanation, and a SmartLabel with contact text. BaseFlowPage receives only
 * ViewModel, HiddenStepBar and ChildContent here, with no NextCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn;

[Layout(typeof(RegisterHeaderLayout))]
[Route("/signin/registernocommunication")]
public class RegisterNoComminicationPage : ViewModelComponent<RegisterNoCommunicationViewModel>
{
    /// <summary>
    /// Added to each plain element below; SvgImage and SmartLabel are components, so they get no
    /// copy of this attribute.
    /// </summary>
    private const string Scope = "b-00wpidooqf";

    private CommunicationMethod SelectedCommunicationMethod { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Passed to BaseFlowPage as ChildContent; its numbers start at 4, after the 0 to 3 used
        // for BaseFlowPage, although each builder keeps its own series.
        RenderFragment content = body =>
        {
            body.OpenElement(4, "div");
            body.AddAttribute(5, "class", "font-title-3 center-text content-card__content-container-margin-top");
            body.AddAttribute(6, Scope);
            body.AddContent(7, Resources.NoCommunicationDetailsFound);
            body.CloseElement();
            body.AddMarkupContent(8, "\n\n    ");

            // Alert icon
            body.OpenElement(9, "div");
            body.AddAttribute(10, "class", "center-text feature-content-icon");
            body.AddAttribute(11, Scope);
            body.OpenComponent<SvgImage>(12);
            body.AddAttribute(13, "Id", "content_alert");
            body.AddAttribute(14, "Width", (int?)70);
            body.AddAttribute(15, "Height", (int?)70);
            body.AddAttribute(16, "ClassName", "horizontal-center");
            body.CloseComponent();
            body.CloseElement();
            body.AddMarkupContent(17, "\n\n    ");

            body.OpenElement(18, "div");
            body.AddAttribute(19, "class", "center-text  font-subheadline");
            body.AddAttribute(20, Scope);
            body.AddContent(21, Resources.CommunicationDetailsRequiredToSendRegisterCode);
            body.CloseElement();
            body.AddMarkupContent(22, "\n\n    ");

            body.OpenElement(23, "div");
            body.AddAttribute(24, "class", "center-text  register-communication-contactus-description font-subheadline-muted padding-top");
            body.AddAttribute(25, Scope);
            body.OpenElement(26, "p");
            body.AddAttribute(27, Scope);
            // The contact text goes through SmartLabel rather than AddContent, so that component
            // renders it instead of it appearing as plain escaped text.
            body.OpenComponent<SmartLabel>(28);
            body.AddAttribute(29, "Text", Resources.ContactUsToAddCommunicationDetails);
            body.CloseComponent();
            body.CloseElement();
            body.CloseElement();
        };

        builder.OpenComponent<BaseFlowPage>(0);
        builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
        // No NextCommand attribute is supplied, so this page gives BaseFlowPage no next-step
        // action of its own.
        builder.AddAttribute(2, "HiddenStepBar", false);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs the base initialization first, then sets SelectedCommunicationMethod to None each time
    /// the component is created.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        SelectedCommunicationMethod = CommunicationMethod.None;
    }

    /// <summary>
    /// Sets the view model's ErrorText to the PleaseSelectAnOption resource; the method awaits
    /// nothing, so its task completes synchronously.
    /// </summary>
    private async Task Next()
    {
        ViewModel.ErrorText = Resources.PleaseSelectAnOption;
    }
}
