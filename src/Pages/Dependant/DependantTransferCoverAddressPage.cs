/*
 * Renders the address step of the dependant cover transfer flow at
 * /dependant/TransferCoverAddress. A BaseFlowPage wraps five TextFields, and each field reads one
 * property of ViewModel.Address and writes the user's edits straight back into it. Each field also
 * shows its own error message property from the view model, so a message set elsewhere appears
 * beside its input on the next render. The state field takes its options from SelectableItems,
 * which is built from ViewModel.StateCodes. When the flow page runs its next action, Next calls
 * the view model's NextCommand, which then works on the address the view model already holds.
 */
#pragma warning disable CS1591

namespace MobileHealthFund.Web.Pages.Dependant
{
    using global::Fusion.MobileHealthFund.Core.Models;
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
    
    /// <summary>
    /// The generic argument ties this route to the address view model, and the fields below edit
    /// that view model's Address object.
    /// </summary>
    [Route("/dependant/TransferCoverAddress")]
    public class DependantTransferCoverAddressPage : ViewModelComponent<DependantTransferCoverAddressViewModel>
    {
        /// <summary>
        /// Sequence numbers passed to the builder identify each frame for render diffing. Each
        /// number must stay unique within this method and fixed at its place, so give a new field
        /// new literal numbers instead of computing them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // ViewModel and ViewModel.Address are dereferenced in the child content without
                // null checks, so both must be set before the page first renders its fields.
                __builder.OpenComponent<BaseFlowPage>(0);
                __builder.AddAttribute(1, "ViewModel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
                // Next is handed over as a Func<Task>. The flow page decides when it runs, and
                // this page only supplies what runs.
                __builder.AddAttribute(2, "NextCommand", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<Task>>(Next));
                __builder.AddAttribute(3, "ShowSignInHelpMessage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                __builder.AddAttribute(4, "AddTopMargin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                __builder.AddAttribute(5, "AddBottomMargin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                // The child content is a delegate, so it runs each time BaseFlowPage renders it
                // and reads the view model's current values at that moment.
                __builder.AddAttribute(6, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<TextField>(7);
                    __builder2.AddAttribute(8, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.StreetAddressLine1));
                    __builder2.AddAttribute(9, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Line1ErrorMessage));
                    __builder2.AddAttribute(10, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Address.Line1));
                    // Two-way binding: the lambda stores the new text in Address.Line1. Because
                    // the callback is created with this page as receiver, the page re-renders
                    // afterwards, so values and error texts refresh. The last argument is the
                    // current value and serves only to infer the callback's type.
                    __builder2.AddAttribute(11, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Address.Line1 = __value, ViewModel.Address.Line1))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(12, "\n\n    ");
                    __builder2.OpenComponent<TextField>(13);
                    __builder2.AddAttribute(14, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>( Resources.StreetAddressLine2));
                    __builder2.AddAttribute(15, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Line2ErrorMessage));
                    __builder2.AddAttribute(16, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Address.Line2));
                    // Same write-back pattern as the first field, but it stores into
                    // Address.Line2.
                    __builder2.AddAttribute(17, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Address.Line2 = __value, ViewModel.Address.Line2))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(18, "\n\n    ");
                    __builder2.OpenComponent<TextField>(19);
                    __builder2.AddAttribute(20, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>( Resources.CityOrSuburb));
                    __builder2.AddAttribute(21, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.SuburbErrorMessage));
                    __builder2.AddAttribute(22, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Address.Suburb));
                    // Same write-back pattern, storing into Address.Suburb and showing
                    // SuburbErrorMessage.
                    __builder2.AddAttribute(23, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Address.Suburb = __value, ViewModel.Address.Suburb))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(24, "\n\n    ");
                    __builder2.OpenComponent<TextField>(25);
                    __builder2.AddAttribute(26, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>( Resources.AddressState));
                    // SelectableItems is read again on every render, so a change to StateCodes
                    // shows up without extra wiring. If StateCodes is null, the field receives
                    // null rather than an empty list.
                    __builder2.AddAttribute(27, "SelectableItems", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<ISelectableItem>>(SelectableItems));
                    __builder2.AddAttribute(28, "EntryIconType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(Fusion.MobileHealthFund.Core.Models.EntryIconType.DisabledDropdownIcon));
                    __builder2.AddAttribute(29, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.StateErrorMessage));
                    __builder2.AddAttribute(30, "IncludeBlankSelectableItem", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder2.AddAttribute(31, "DisableBlankSelectableItem", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder2.AddAttribute(32, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Address.StateCode));
                    // The chosen state is written into Address.StateCode, and the Value attribute
                    // above reads it back on the next render.
                    __builder2.AddAttribute(33, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Address.StateCode = __value, ViewModel.Address.StateCode))));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(34, "\n\n    ");
                    __builder2.OpenComponent<TextField>(35);
                    __builder2.AddAttribute(36, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>( Resources.AddressPostcode));
                    __builder2.AddAttribute(37, "ErrorText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.PostcodeErrorMessage));
                    __builder2.AddAttribute(38, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.Address.Postcode));
                    // Postcode is bound as a string, so leading zeros entered by the user are kept
                    // as typed.
                    __builder2.AddAttribute(39, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<System.String>>(EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Address.Postcode = __value, ViewModel.Address.Postcode))));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
        }

        /// <summary>
        /// Turns each state code into a SelectableItem whose Name is that code, keeping the list's
        /// order. For example, codes ["A", "B"] give two items named A and B. The null-conditional
        /// chain yields null, not an empty list, when ViewModel or StateCodes is null, while an
        /// empty StateCodes gives an empty list. A new list is built on every read.
        /// </summary>
        private List<ISelectableItem> SelectableItems => ViewModel?.StateCodes?.Select(i => new SelectableItem { Name = i }).ToList<ISelectableItem>();

        /// <summary>
        /// Awaiting the command means its completion and any exception flow back to the flow page
        /// that awaits this method.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
#pragma warning restore CS1591
