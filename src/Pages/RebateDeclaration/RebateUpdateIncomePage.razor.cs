/*
 * Renders the rebate income update form with three parts. It shows one radio button per income
 * tier from ViewModel.Tiers, an optional disclaimer and the income details as raw HTML. Below
 * these is a declaration checkbox whose changes write to ViewModel.HasAccepted. The radios are not
 * bound to the view model: when Update is pressed, the checked value is read from the browser
 * through the getRadioValue script function and parsed as an integer tier id with the invariant
 * culture. That id is passed to UpdateWithTierCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Globalization;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/RebateUpdateIncome")]
    public class RebateUpdateIncomePage : ViewModelComponent<RebateUpdateIncomeViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "NextBtnText", Resources.Update);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Update));
            builder.AddAttribute(4, "ChildContent", new RenderFragment(BuildContent));
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "content-card__content-container content-card__container-gap");
            // Each iteration reuses the same sequence numbers, as Blazor expects for markup
            // produced in a loop.
            foreach (var tier in ViewModel.Tiers)
            {
                // For example, TierId 3 gives the id "tier3", which links the input to its label
                // through the for attribute.
                var tierElementId = "tier" + tier.TierId.ToString();

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "radio-container");

                builder.OpenElement(11, "input");
                builder.AddAttribute(12, "type", "radio");
                builder.AddAttribute(13, "name", "radioTiers");
                builder.AddAttribute(14, "class", "radio-field");
                builder.AddAttribute(15, "id", tierElementId);
                // The tier id becomes the radio's value. Update later parses it back, so TierId 3
                // becomes "3" and then 3 again.
                builder.AddAttribute(16, "Value", tier.TierId);
                // This pre-selects the tier matching ViewModel.SelectedTier. For any other tier
                // the value is false, and Blazor leaves the attribute out.
                builder.AddAttribute(17, "checked", ViewModel.SelectedTier == tier.TierId);
                builder.CloseElement();

                builder.OpenElement(26, "label");
                builder.AddAttribute(27, "class", "font-body-medium");
                builder.AddAttribute(28, "for", tierElementId);
                builder.AddContent(30, tier.Description);
                builder.CloseElement();

                builder.CloseElement();
            }

            // A null or empty disclaimer produces no paragraph at all.
            if (!string.IsNullOrEmpty(ViewModel.Disclaimer))
            {
                builder.OpenElement(31, "p");
                builder.AddAttribute(32, "class", "font-caption-1");
                builder.AddContent(34, ViewModel.Disclaimer);
                builder.CloseElement();
            }

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "font-subheadline");
            // MarkupString inserts the text as HTML without encoding it. The null-conditional
            // access avoids an exception when the content object is null.
            builder.AddContent(38, new MarkupString(ViewModel.RebateDeclarationIncomeDetailsContent?.Text));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "content-card__footer-container");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "checkbox-container");

            builder.OpenComponent<CheckBoxItem>(46);
            builder.AddAttribute(47, "IsChecked", ViewModel.HasAccepted);
            // Each toggle of the checkbox writes its new state to ViewModel.HasAccepted through
            // HasAcceptedChangedHandler.
            builder.AddAttribute(48, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedChangedHandler));
            builder.AddAttribute(49, "ChildContent", new RenderFragment(BuildDeclarationLabel));
            builder.CloseComponent();

            // The error span appears only while the view model holds a non-empty acceptance error
            // message.
            if (!string.IsNullOrEmpty(ViewModel.HasAcceptedErrorMessage))
            {
                builder.OpenElement(54, "span");
                builder.AddAttribute(55, "class", "font-subheadline error-text");
                builder.AddContent(57, ViewModel.HasAcceptedErrorMessage);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildDeclarationLabel(RenderTreeBuilder builder)
        {
            builder.OpenElement(50, "span");
            builder.AddAttribute(51, "class", "font-subheadline");
            builder.AddContent(53, Resources.IDeclareInformationCompleteAndCorrect);
            builder.CloseElement();
        }

        private async Task Update()
        {
            // The name "radioTiers" must match the name given to every tier radio in BuildContent.
            var selectedValue = await JS.InvokeAsync<string>("getRadioValue", "radioTiers");
            // No selection, whether null or empty, sets the prompt error and runs no command.
            if (string.IsNullOrEmpty(selectedValue))
            {
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
            else if (int.TryParse(selectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out var tierId))
            {
                // The parsed id is passed as the command parameter. A non-empty value that is not
                // an integer matches neither branch, so nothing runs and no error is set.
                await ViewModel.UpdateWithTierCommand.ExecuteAsync(tierId);
            }
        }

        private void HasAcceptedChangedHandler(bool e)
        {
            // This keeps the view model in step with the checkbox; the checkbox receives its
            // IsChecked state from HasAccepted on the next render.
            ViewModel.HasAccepted = e;
        }
    }
}
