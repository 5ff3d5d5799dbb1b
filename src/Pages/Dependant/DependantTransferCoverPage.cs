/*
 * Asks whether a dependant's cover should move to a single policy or end, at
 * /dependant/TransferCover. A BaseContentPage shows the view model's body and subtext labels above
 * two RadioFields that share the group name TransferToSingleCover, with values "true" and "false".
 * The radios are not bound to the view model. When the content page calls OnNext, the choice is
 * read back from the browser through JS interop, parsed as a boolean, and sent to either the
 * transfer command or the end-cover command. If nothing usable comes back, ErrorText is set
 * instead and no command runs.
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
    using global::System.Net.Http;
    using global::System.Net.Http.Json;
    using global::System.Threading.Tasks;
    using Fusion.MobileHealthFund.Core;
    using Microsoft.JSInterop;
    
    [Route("/dependant/TransferCover")]
    public class DependantTransferCoverPage : ViewModelComponent<DependantTransferCoverViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                __builder.OpenComponent<BaseContentPage>(0);
                __builder.AddAttribute(1, "ViewModel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
                __builder.AddAttribute(2, "NextBtnText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.Next));
                // OnNext is handed over as UpdateFunction, so the content page's next button is
                // what triggers reading the radio group.
                __builder.AddAttribute(3, "UpdateFunction", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<Task>>(OnNext));
                __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenElement(5, "fieldset");
                    __builder2.AddAttribute(6, "class", "radio-question");
                    __builder2.OpenElement(7, "legend");
                    __builder2.AddAttribute(8, "class", "radio-question__legend font-title-3");
                    __builder2.OpenComponent<MarkdownLabel>(9);
                    // BodyLabel is rendered as Markdown inside the legend, so the question text
                    // can carry formatting.
                    __builder2.AddAttribute(10, "Markdown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ViewModel.BodyLabel));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(11, "\n\n        ");
                    __builder2.OpenElement(12, "p");
                    __builder2.AddAttribute(13, "class", "radio-question__details font-subheadline");
                    __builder2.AddContent(14, ViewModel.SubtextLabel);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(15, "\n\n        ");
                    __builder2.OpenElement(16, "div");
                    __builder2.AddAttribute(17, "class", "radio-question__answers radio-question__answers--wider");
                    __builder2.OpenComponent<RadioField>(18);
                    // This name must match the group name passed to getRadioValue in OnNext, or
                    // the choice cannot be read back.
                    __builder2.AddAttribute(19, "Name", "TransferToSingleCover");
                    __builder2.AddAttribute(20, "Id", "TransferToSingle_Yes");
                    // These values are strings that bool.TryParse accepts, which is how OnNext
                    // maps this radio to true and the other to false.
                    __builder2.AddAttribute(21, "Value", "true");
                    __builder2.AddAttribute(22, "IconId", "button_icon_tick");
                    __builder2.AddAttribute(23, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.YesTransferToSingleCoverPolicy));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(24, "\n            ");
                    __builder2.OpenComponent<RadioField>(25);
                    __builder2.AddAttribute(26, "Name", "TransferToSingleCover");
                    __builder2.AddAttribute(27, "Id", "TransferToSingle_No");
                    __builder2.AddAttribute(28, "Value", "false");
                    __builder2.AddAttribute(29, "IconId", "button_icon_cross");
                    __builder2.AddAttribute(30, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.NoEndCoverage));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
            }
        }

        public async Task OnNext()
        {
            // Reads the selected value of the TransferToSingleCover group from the page. This call
            // is the only link between the radios and the view model.
            string contactOptStr = await JS.InvokeAsync<string>("getRadioValue", "TransferToSingleCover");
            // A null result or any text other than true or false (case is ignored) goes to the
            // error branch. For example, "true" sets contactOption to true and runs
            // TransferCommand, and "false" runs EndCoverCommand.
            if (contactOptStr != null && bool.TryParse(contactOptStr, out bool contactOption))
            {
                if (contactOption)
                {
                    await ViewModel.TransferCommand.ExecuteAsync();
                }
                else
                {
                    await ViewModel.EndCoverCommand.ExecuteAsync();
                }
            }
            else
            {
                // This only records the message and runs no command, so the flow does not move on
                // until a valid option is read.
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
            
        }
    }
}
#pragma warning restore CS1591
