/*
 * Lets the member choose an income tier from the view model's list and submits that choice to the
 * view model. The radio buttons are plain HTML inputs with no binding, so the current selection
 * lives only in the page until Next reads it through a JavaScript call by group name. SelectedTier
 * is used only to pre-check one button when the page renders. Next either sets an error message or
 * passes the parsed tier id to NextWithTierCommand.
 */
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using System.Globalization;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.RebateDeclaration;

[Route("/rebatedeclaration/income")]
public class RebateDeclarationIncomePage : ViewModelComponent<RebateDeclarationIncomeViewModel>
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseFlowPage>(0);
        __builder.AddAttribute(1, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
        // The flow page's next action runs Next, which reads the selection from the page instead
        // of from the view model.
        __builder.AddAttribute(2, "NextCommand", (System.Func<System.Threading.Tasks.Task>)(() => Next()));
        __builder.AddAttribute(3, "ShowSignInHelpMessage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenElement(5, "div");
            __builder2.AddAttribute(6, "class", "content-container");
            __builder2.AddAttribute(7, "b-56eldwc32m");
            // Each tier produces one container holding a radio input and its label. The two input
            // branches below are identical except for the checked attribute.
            foreach (var tier in ViewModel.Tiers)
            {
                __builder2.OpenElement(8, "div");
                __builder2.AddAttribute(9, "class", "radio-container");
                __builder2.AddAttribute(10, "b-56eldwc32m");
                // Only a tier whose TierId equals SelectedTier is pre-checked. If no tier matches,
                // the group renders with nothing selected and Next reports PleaseSelectAnOption
                // unless the member picks one.
                if (ViewModel.SelectedTier == tier.TierId)
                {
                    __builder2.OpenElement(11, "input");
                    __builder2.AddAttribute(12, "type", "radio");
                    // The shared name groups the inputs so only one can be selected at a time, and
                    // Next queries the selection by this same name.
                    __builder2.AddAttribute(13, "name", "radioTiers");
                    __builder2.AddAttribute(14, "class", "radio-field");
                    // The id is built as "tier" plus the id, for example TierId 4 gives "tier4";
                    // the label's for attribute uses the same value so clicking the description
                    // selects the input.
                    __builder2.AddAttribute(15, "id", "tier" + tier.TierId);
                    __builder2.AddAttribute(16, "Value", tier.TierId);
                    __builder2.AddAttribute(17, "checked");
                    __builder2.AddAttribute(18, "b-56eldwc32m");
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(19, "input");
                    __builder2.AddAttribute(20, "type", "radio");
                    __builder2.AddAttribute(21, "name", "radioTiers");
                    __builder2.AddAttribute(22, "class", "radio-field");
                    __builder2.AddAttribute(23, "id", "tier" + tier.TierId);
                    __builder2.AddAttribute(24, "Value", tier.TierId);
                    __builder2.AddAttribute(25, "b-56eldwc32m");
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(26, "label");
                __builder2.AddAttribute(27, "class", "font-body-medium");
                __builder2.AddAttribute(28, "for", "tier" + tier.TierId);
                __builder2.AddAttribute(29, "b-56eldwc32m");
                __builder2.AddContent(30, tier.Description);
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            // Shown only when the view model supplies non-blank disclaimer text; it renders as
            // encoded text.
            if (!string.IsNullOrWhiteSpace(ViewModel.Disclaimer))
            {
                __builder2.OpenElement(31, "div");
                __builder2.AddAttribute(32, "class", "font-caption-1");
                __builder2.AddAttribute(33, "b-56eldwc32m");
                __builder2.AddContent(34, ViewModel.Disclaimer);
                __builder2.CloseElement();
            }
            // The same optional income content used on the details page, rendered as raw HTML
            // through MarkupString.
            if (!string.IsNullOrWhiteSpace(ViewModel.RebateDeclarationIncomeDetailsContent?.Text))
            {
                __builder2.OpenElement(35, "div");
                __builder2.AddAttribute(36, "class", "font-subheadline");
                __builder2.AddAttribute(37, "b-56eldwc32m");
                __builder2.AddContent(38, (Microsoft.AspNetCore.Components.MarkupString)ViewModel.RebateDeclarationIncomeDetailsContent.Text);
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Validates the selection read from the page and then advances the flow.
    /// </summary>
    private async Task Next()
    {
        // The group name here must stay in sync with the name attribute on the radio inputs, or
        // nothing will ever be found.
        var selectedTier = await JS.InvokeAsync<string>("getRadioValue", new object[] { "radioTiers" });

        // A null or empty result means no button is selected; the error goes on the view model and
        // no command runs.
        if (string.IsNullOrEmpty(selectedTier))
        {
            ViewModel.ErrorText = Fusion.MobileHealthFund.Core.Resources.PleaseSelectAnOption;
        }
        else
        {
            // The value is parsed with invariant culture, for example "3" becomes 3 and is passed
            // to NextWithTierCommand. A non-numeric value makes Next return with no error and no
            // command.
            if (int.TryParse(selectedTier, NumberStyles.Integer, CultureInfo.InvariantCulture, out var selectedTierId))
            {
                await ViewModel.NextWithTierCommand.ExecuteAsync(selectedTierId);
            }
        }
    }
}
