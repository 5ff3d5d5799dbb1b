/*
 * Renders the benefit account update form. It has text fields for account name, BSB and account
 * number, each bound both ways to the view model, plus an optional button that runs the command to
 * copy the contribution account. Each field's info text and error or success flags come only from
 * the view model's message strings, so validation state is read from the view model on every
 * render. The shared content page's update action runs UpdateCommand through UpdateClicked.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;
using CoreResources = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Web.Pages.Membership;

[Route("/Membership/updatebenefitaccount")]
public class UpdateBenefitAccountPage : ViewModelComponent<UpdateBenefitAccountViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        __builder.AddAttribute(2, "Title", CoreResources.BenefitAccount);
        __builder.AddAttribute(3, "Subtitle", CoreResources.UpdateBenefitAccount);
        __builder.AddAttribute(4, "UpdateFunction", new Func<Task>(UpdateClicked));
        __builder.AddAttribute(5, "AddContainerGap", true);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)(builder =>
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "content-card__content-container-margin-top");

            // The copy button, in its own link container, is rendered only when
            // ShowMakeSameContributionLabel is true.
            if (this.ViewModel.ShowMakeSameContributionLabel)
            {
                SvgImg svgImg = AssetHelper.GetSvgImg("ui_link_arrow", height: 24, width: 24);
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "link-container");
                builder.OpenComponent<Button>(11);
                builder.AddAttribute(12, "IconLeft", (IImage)svgImg);
                builder.AddAttribute(13, "title", CoreResources.MakeTheSameAsMyContributionAccount);
                builder.AddAttribute(14, "Command", ViewModel.MakeSameContributionAccountCommand);
                builder.AddAttribute(15, "style", ButtonStyle.Arrow);
                builder.AddAttribute(16, "IconClass", "icon-input");
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenComponent<TextField>(17);
            builder.AddAttribute(18, "Label", CoreResources.DDAccountName);
            // The error message doubles as the field's info text. IsError is true only when that
            // message has non-whitespace text, so a blank or whitespace-only message shows no
            // error.
            builder.AddAttribute(19, "InfoText", ViewModel.DDAccountNameErrorMessage);
            builder.AddAttribute(20, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DDAccountNameErrorMessage));
            builder.AddAttribute(21, "Value", ViewModel.DDAccountName);
            builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.DDAccountName = value; }));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(23);
            builder.AddAttribute(24, "Label", CoreResources.DDAccountBsb);
            // An error takes priority over the success message for the shown text. For example, an
            // empty error with success "ok" gives InfoText "ok", IsSuccess true and IsError false.
            // IsSuccess and IsError are computed separately, so both are true if both messages are
            // set.
            builder.AddAttribute(25, "InfoText", string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbErrorMessage) ? ViewModel.DDAccountBsbSuccessMessage : ViewModel.DDAccountBsbErrorMessage);
            builder.AddAttribute(26, "IsSuccess", !string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbSuccessMessage));
            builder.AddAttribute(27, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbErrorMessage));
            builder.AddAttribute(28, "Value", ViewModel.DDAccountBsb);
            // Each ValueChanged callback writes the typed text straight into the view model
            // property, with this component as the receiver.
            builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.DDAccountBsb = value; }));
            builder.CloseComponent();

            builder.OpenComponent<TextField>(30);
            builder.AddAttribute(31, "Label", CoreResources.DDAccountNumber);
            builder.AddAttribute(32, "InfoText", ViewModel.DDAccountNumberErrorMessage);
            builder.AddAttribute(33, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DDAccountNumberErrorMessage));
            builder.AddAttribute(34, "Value", ViewModel.DDAccountNumber);
            builder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.DDAccountNumber = value; }));
            builder.CloseComponent();

            builder.CloseElement();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Passed as UpdateFunction and awaits the view model's update command, so the content page
    /// sees the work finish.
    /// </summary>
    private async Task UpdateClicked()
    {
        await this.ViewModel.UpdateCommand.ExecuteAsync();
    }
}
