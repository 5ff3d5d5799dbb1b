/*
 * Renders a page at /rebatedeclaration/updatepolicydetails that shows rebate policy details inside
 * a BaseContentPage. It shows three read-only fields and one editable date field, all bound to the
 * view model. The page passes the view model and its Update method to BaseContentPage, and Update
 * runs the view model's UpdateCommand. When that command runs depends on what BaseContentPage does
 * with UpdateFunction. The date field writes each change straight back to
 * ViewModel.DatePremiumReductionToCommence, and its error text is read from the view model.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/updatepolicydetails")]
    public class RebateDeclarationUpdatePolicyDetailsPage : ViewModelComponent<RebateDeclarationUpdatePolicyDetailsViewModel>
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The integer arguments are sequence numbers that Blazor uses to match render frames
            // between renders, so each must stay unique and keep its place when fields are added
            // or moved.
            __builder.OpenComponent<BaseContentPage>(0);
            // BaseContentPage takes the view model through its BaseViewModel base type, so only
            // members of that base are visible to it.
            __builder.AddAttribute(1, "ViewModel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>((global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)(ViewModel)));
            // BaseContentPage gets a delegate to Update rather than the command itself, so the
            // command runs only when BaseContentPage invokes that delegate.
            __builder.AddAttribute(2, "UpdateFunction", (object)new System.Func<System.Threading.Tasks.Task>(Update));
            __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<TextField>(4);
                __builder2.AddAttribute(5, "Label", "Health fund");
                __builder2.AddAttribute(6, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.RebateDeclarationDetails.FundName));
                __builder2.AddAttribute(7, "ReadOnly", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(8, "\n\n    ");

                __builder2.OpenComponent<TextField>(9);
                __builder2.AddAttribute(10, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.MembershipId));
                __builder2.AddAttribute(11, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.MembershipId));
                __builder2.AddAttribute(12, "ReadOnly", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(13, "\n\n    ");

                __builder2.OpenComponent<TextField>(14);
                __builder2.AddAttribute(15, "Label", "Are you covered by this policy?");
                // The value is the fixed text "Yes" rather than view-model data, and the field is
                // read-only.
                __builder2.AddAttribute(16, "Value", "Yes");
                __builder2.AddAttribute(17, "ReadOnly", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(18, "\n\n    ");

                __builder2.OpenComponent<TextField>(19);
                __builder2.AddAttribute(20, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.DatePremiumReductionToCommence));
                // The error text comes from the view model, so validation happens there and this
                // field only displays the result.
                __builder2.AddAttribute(21, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DatePremiumReductionToCommenceErrorText));
                __builder2.AddAttribute(22, "EntryIconType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.Models.EntryIconType>(global::Fusion.MobileHealthFund.Core.Models.EntryIconType.Calendar));
                __builder2.AddAttribute(23, "DateValue", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::System.DateTime>>(ViewModel.DatePremiumReductionToCommence));
                // This is two-way binding: each date change is assigned to
                // ViewModel.DatePremiumReductionToCommence, and the property is nullable, so the
                // field can hold no date.
                __builder2.AddAttribute(24, "DateValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<global::System.DateTime>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<global::System.DateTime>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.DatePremiumReductionToCommence = __value, ViewModel.DatePremiumReductionToCommence))));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Update calls UpdateCommand with a null parameter and awaits it, so the returned task
        /// completes only when the command finishes.
        /// </summary>
        private async Task Update()
        {
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }
    }
}
