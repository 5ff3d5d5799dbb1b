/*
 * Collects contact details for the dependant whose cover is being transferred, at
 * /dependant/TransferCoverPersonDetails. Inside a BaseFlowPage, the full name is shown from
 * ViewModel.FullName with no way to write it back. The phone number and email are bound two-way to
 * ViewModel.TransferCoverDetails, and each shows its own error message from the view model. The
 * flow page's next action runs Next, which hands off to the view model's NextCommand. That command
 * acts on the entered values the view model already holds.
 */
#pragma warning disable CS1591

namespace MobileHealthFund.Web.Pages.Dependant
{
    using global::Fusion.MobileHealthFund.Core.ViewModels.Dependant;
    using global::MobileHealthFund.Web.Components;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Net.Http;
    using global::System.Net.Http.Json;
    using global::System.Threading.Tasks;
    using global::Fusion.MobileHealthFund.Core;
    
    [Route("/dependant/TransferCoverPersonDetails")]
    public class DependantTransferCoverPersonDetailsPage : ViewModelComponent<DependantTransferCoverPersonDetailsViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // TransferCoverDetails is dereferenced in the child content without a null check,
                // so the view model must have it set before the page renders.
                __builder.OpenComponent<BaseFlowPage>(0);
                __builder.AddAttribute(1, "ViewModel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
                __builder.AddAttribute(2, "NextCommand", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<Task>>(Next));
                __builder.AddAttribute(3, "ShowSignInHelpMessage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                // ForceShowBackButton is set here but not on the address step. AddTopMargin is not
                // passed, so the flow page's own default applies.
                __builder.AddAttribute(4, "ForceShowBackButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                __builder.AddAttribute(5, "AddBottomMargin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                __builder.AddAttribute(6, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<TextField>(7);
                    __builder2.AddAttribute(8, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.Name));
                    // FullName is bound one way only: there is no ValueChanged, and the field is
                    // marked ReadOnly, so nothing typed here reaches the view model.
                    __builder2.AddAttribute(9, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.FullName));
                    __builder2.AddAttribute(10, "ReadOnly", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(11, "\n\n    ");
                    __builder2.OpenComponent<TextField>(12);
                    __builder2.AddAttribute(13, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>( Resources.PhoneNumber));
                    __builder2.AddAttribute(14, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.PhoneNumberErrorMessage));
                    __builder2.AddAttribute(15, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.TransferCoverDetails.PhoneNumber));
                    // Each edit is written into TransferCoverDetails.PhoneNumber. Because this
                    // page is the callback's receiver, the page re-renders after the change and
                    // picks up any updated PhoneNumberErrorMessage.
                    __builder2.AddAttribute(16, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.TransferCoverDetails.PhoneNumber = __value, ViewModel.TransferCoverDetails.PhoneNumber))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(17, "\n\n    ");
                    __builder2.OpenComponent<TextField>(18);
                    __builder2.AddAttribute(19, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>( Resources.EmailOptional));
                    __builder2.AddAttribute(20, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.EmailErrorMessage));
                    __builder2.AddAttribute(21, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.TransferCoverDetails.Email));
                    // Same write-back pattern for Email. Although the label marks it optional, the
                    // field still shows EmailErrorMessage when the view model sets one.
                    __builder2.AddAttribute(22, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.TransferCoverDetails.Email = __value, ViewModel.TransferCoverDetails.Email))));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
        }

        /// <summary>
        /// Awaiting NextCommand lets the flow page await its completion and see any exception it
        /// throws.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
#pragma warning restore CS1591
