/*
 * Shows a BaseDialog at /dependant/TransferCoverSuccess whose subtext is the
 * WellBeInTouchDescription resource with the dependant's name filled in. The dialog's button does
 * not use a view model command. BackToPeopleCoveredCommandWeb wraps WebHistoryBack, which moves
 * the browser back through history via JS interop by a step count chosen from
 * ViewModel.ShowTransfer.
 */
#pragma warning disable CS1591

namespace MobileHealthFund.Web.Pages.Dependant
{
    using global::Fusion.MobileHealthFund.Core;
    using global::MobileHealthFund.Web.Components;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::System.Threading.Tasks;
    using Microsoft.JSInterop;
    using MvvmCross.Commands;
    using global::Fusion.MobileHealthFund.Core.ViewModels.Dependant;
    
    [Route("/dependant/TransferCoverSuccess")]
    public class DependantTransferCoverSuccessPage : ViewModelComponent<DependantTransferCoverSuccessViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                __builder.OpenComponent<BaseContentPage>(0);
                __builder.AddAttribute(1, "ViewModel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
                __builder.AddAttribute(2, "SubtitleDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<BaseDialog>(4);
                    __builder2.AddAttribute(5, "MainText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.WellBeInTouch));
                    // string.Format puts DependantName into the resource's {0} placeholder. A
                    // placeholder index above zero in the resource would make Format throw a
                    // FormatException.
                    __builder2.AddAttribute(6, "Subtext", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(string.Format(Resources.WellBeInTouchDescription, ViewModel.DependantName)));
                    __builder2.AddAttribute(7, "Buttontext", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Resources.BackToPeopleCovered));
                    __builder2.AddAttribute(8, "Command", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IMvxAsyncCommand>(BackToPeopleCoveredCommandWeb));
                    __builder2.AddAttribute(9, "ArrowIconOnLeft", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    __builder2.AddAttribute(10, "Failed", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
        }

        /// <summary>
        /// A new MvxAsyncCommand is built each time this property is read, so the dialog gets a
        /// fresh instance on every render.
        /// </summary>
        public IMvxAsyncCommand BackToPeopleCoveredCommandWeb => new MvxAsyncCommand(async () => await WebHistoryBack());

        private async Task WebHistoryBack()
        {
            // Goes back ten history entries by default and seven when ShowTransfer is true. For
            // example, with ShowTransfer false, -10 is passed to goBackMany, and the negative sign
            // means moving backwards.
            int historyLength = -10;
            if (ViewModel.ShowTransfer)
            {
                historyLength = -7;
            }
            await JS.InvokeVoidAsync("goBackMany", historyLength);
        }

        /// <summary>
        /// The framework injects JS after construction, so it is available by the time the dialog's
        /// button can run WebHistoryBack.
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; }
    }
}
#pragma warning restore CS1591
