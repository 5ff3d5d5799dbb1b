/*
 * Renders a claim-flow step that says no benefit account is set up and collects an account name,
 * BSB and account number, all inside a BaseFlowPage wrapper. Each text field reads its value and
 * message text from ViewModel and writes edits straight back through a ValueChanged callback, so
 * the view model holds all form state. An arrow button that runs
 * MakeSameContributionAccountCommand is added only when ShowMakeSameContributionLabel is true. The
 * wrapper's next action is bound to Next, which runs UpdateCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;
using MobileHealthFund.Web.Shared;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.AddClaim
{
    /// <summary>
    /// The page uses MenuLayout and is reached at the fixed route below, with no route parameters.
    /// </summary>
    [Layout(typeof(MenuLayout))]
    [Route("/addclaim/claimupdatebenefitaccount")]
    public class ClaimUpdateBenefitAccountPage : ViewModelComponent<ClaimUpdateBenefitAccountViewModel>
    {
        /// <summary>
        /// The integer passed with each frame is a sequence number that the renderer uses to match
        /// frames between renders, so each must stay unique and constant for its position in this
        /// method.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            // Next is handed over as a delegate, so BaseFlowPage decides when the update runs.
            __builder.AddAttribute(2, "NextCommand", (object)(new global::System.Func<global::System.Threading.Tasks.Task>(Next)));
            // Passing false keeps the wrapper's sign-in help message hidden on this step.
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            // Everything built in this fragment is placed inside BaseFlowPage as its child
            // content.
            __builder.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "content-card__content-container-margin-top");
                __builder2.AddAttribute(7, "b-06bge2nkfq");
                __builder2.OpenElement(8, "span");
                __builder2.AddAttribute(9, "class", "font-body benefit-missing-subtitle center-text horizontal-center");
                __builder2.AddAttribute(10, "b-06bge2nkfq");
                __builder2.AddContent(11, global::Fusion.MobileHealthFund.Core.Resources.YouCurrentlyDoNoHaveABenefitAccountSetUp);
                __builder2.CloseElement();

                // This flag is read again on every render, so the button appears or disappears as
                // the view model changes it; when it is false, the frames numbered 12 to 20 are
                // simply left out.
                if (ViewModel.ShowMakeSameContributionLabel)
                {
                    // The 24 by 24 arrow icon is built only on renders where the button is shown.
                    var icon = AssetHelper.GetSvgImg("ui_link_arrow", null, null, 24, 24);

                    __builder2.OpenElement(12, "div");
                    __builder2.AddAttribute(13, "class", "link-container");
                    __builder2.AddAttribute(14, "b-06bge2nkfq");
                    __builder2.OpenComponent<Button>(15);
                    __builder2.AddAttribute(16, "IconLeft", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MobileHealthFund.Web.Models.IImage>(icon));
                    __builder2.AddAttribute(17, "title", (object)global::Fusion.MobileHealthFund.Core.Resources.MakeTheSameAsMyContributionAccount);
                    // The button receives the async command itself rather than a wrapper, so it
                    // executes MakeSameContributionAccountCommand directly.
                    __builder2.AddAttribute(18, "Command", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MvvmCross.Commands.IMvxAsyncCommand>(ViewModel.MakeSameContributionAccountCommand));
                    __builder2.AddAttribute(19, "style", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MobileHealthFund.Web.Components.ButtonStyle>(ButtonStyle.Arrow));
                    __builder2.AddAttribute(20, "IconClass", "icon-input");
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }

                // IsError is true only when the name error message has non-whitespace text, so a
                // null or blank message shows the field in its normal state.
                __builder2.OpenComponent<TextField>(21);
                __builder2.AddAttribute(22, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(global::Fusion.MobileHealthFund.Core.Resources.DDAccountName));
                __builder2.AddAttribute(23, "InfoText", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DDAccountNameErrorMessage));
                __builder2.AddAttribute(24, "IsError", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!string.IsNullOrWhiteSpace(ViewModel.DDAccountNameErrorMessage)));
                __builder2.AddAttribute(25, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DDAccountName));
                // Each keystroke result assigns the new text to ViewModel.DDAccountName; passing
                // this as the receiver makes the page re-render after the change, which refreshes
                // any error message the view model sets.
                __builder2.AddAttribute(26, "ValueChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.DDAccountName = __value, ViewModel.DDAccountName))));
                __builder2.CloseComponent();
                // Plain whitespace between the fields keeps the inline spacing the same as in the
                // rest of the markup.
                __builder2.AddMarkupContent(27, "\n        ");
                __builder2.OpenComponent<TextField>(28);
                __builder2.AddAttribute(29, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(global::Fusion.MobileHealthFund.Core.Resources.DDAccountBsb));
                // The BSB field shows the error text when one exists and otherwise the success
                // text; with error "a" and success "b", it shows "a".
                __builder2.AddAttribute(30, "InfoText", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbErrorMessage) ? ViewModel.DDAccountBsbErrorMessage : ViewModel.DDAccountBsbSuccessMessage));
                // IsSuccess and IsError are computed independently, so with both messages set, as
                // in the example above, both flags are true.
                __builder2.AddAttribute(31, "IsSuccess", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbSuccessMessage)));
                __builder2.AddAttribute(32, "IsError", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!string.IsNullOrWhiteSpace(ViewModel.DDAccountBsbErrorMessage)));
                __builder2.AddAttribute(33, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DDAccountBsb));
                __builder2.AddAttribute(34, "ValueChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.DDAccountBsb = __value, ViewModel.DDAccountBsb))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(35, "\n        ");
                __builder2.OpenComponent<TextField>(36);
                __builder2.AddAttribute(37, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(global::Fusion.MobileHealthFund.Core.Resources.DDAccountNumber));
                // The account number field follows the same error-only pattern as the name field,
                // with no success state.
                __builder2.AddAttribute(38, "InfoText", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DDAccountNumberErrorMessage));
                __builder2.AddAttribute(39, "IsError", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!string.IsNullOrWhiteSpace(ViewModel.DDAccountNumberErrorMessage)));
                __builder2.AddAttribute(40, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DDAccountNumber));
                __builder2.AddAttribute(41, "ValueChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.DDAccountNumber = __value, ViewModel.DDAccountNumber))));
                __builder2.CloseComponent();
                // This closes the outer div opened with sequence number 5, so all three fields and
                // the optional button sit inside it.
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
        }
        /// <summary>
        /// Runs UpdateCommand with a null parameter and finishes only when that command's async
        /// execution finishes.
        /// </summary>
        async Task Next()
        {
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }
    }
}
