/*
 * Shows each extras product as a CoverCard inside a horizontally scrolling page, and the page's
 * right button runs the view model's NextCommand. A card selection comes back as a pair: the
 * second value is the extras code stored in ChangeCoverRequestHelper.SelectedExtrasCode, and the
 * first is passed to SelectCoverCommand. When the view model reports that the change moves away
 * from a closed extras product, the user must confirm a modal before the selection is stored.
 * After every render, an element height is read through a script call and fed back to the cards as
 * IncludedExtrasOptionsHeight.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    /// <summary>
    /// UpdateCover Page 13: Choose extras cover.
    /// </summary>
    [Route("/membership/updatecover/chooseextrascover")]
    public class ChooseExtrasCoverPage : ViewModelComponent<ChooseExtrasCoverViewModel>
    {
        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// The modal service is read from UserDialogs each time it is used rather than injected
        /// into this page.
        /// </summary>
        private IModalService ModalService => UserDialogs.ModalService;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<HorizontalScrollPage>(0);
            __builder.AddAttribute(1, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)ViewModel);
            __builder.AddAttribute(2, "HelpMessage", ViewModel.ExtraCoverHelpContent?.Text);
            __builder.AddAttribute(
                3,
                "RightBtnFunction",
                (Func<Task>)(async () =>
                {
                    await ViewModel.NextCommand.ExecuteAsync();
                }));
            __builder.AddAttribute(
                4,
                "ChildContent",
                (RenderFragment)(__builder2 =>
                {
                    // A card is marked selected when its ExtrasCode equals the code already held
                    // by the request helper, so the highlight follows the helper rather than any
                    // state inside the card.
                    for (int i = 0; i < ViewModel.ExtrasProducts.Count(); i++)
                    {
                        var productCode = ViewModel.ExtrasProducts[i].ExtrasCode;
                        var isSelected = ViewModel.ChangeCoverRequestHelper.SelectedExtrasCode == productCode;

                        __builder2.OpenComponent<CoverCard>(5);
                        // Every card receives the same height string, taken from the last
                        // measurement made after a render.
                        __builder2.AddAttribute(
                            6,
                            "ExtraCoverIncludeCategoriesDivHeight",
                            ViewModel.IncludedExtrasOptionsHeight);
                        __builder2.AddAttribute(
                            7,
                            "CoverSelectedFunction",
                            (Func<(string, string), Task>)(RefreshPageWhenSelectedCover));
                        __builder2.AddAttribute(8, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover.ICoverCard)ViewModel);
                        __builder2.AddAttribute(9, "CoverId", productCode);
                        __builder2.AddAttribute(10, "IsSelected", isSelected);
                        // Toggling a card only asks this page to re-render; no view-model state
                        // changes here.
                        __builder2.AddAttribute(
                            11,
                            "CoverToggleFunction",
                            (Func<Task>)(RefreshPageWhenToggle));
                        __builder2.AddAttribute(12, "IsHospital", (Boolean)(false));
                        __builder2.AddAttribute(13, "ShowCategoryDescription", (Boolean)(true));
                        __builder2.AddAttribute(14, "ExtrasProduct", (ExtrasProduct)ViewModel.ExtrasProducts[i]);
                        __builder2.CloseComponent();
                    }
                }));
            __builder.CloseComponent();
        }

        private async Task RefreshPageWhenToggle()
        {
            StateHasChanged();
            await Task.CompletedTask;
        }

        /// <summary>
        /// This runs after every render, not only the first. A non-null height such as 120 becomes
        /// "120px". The method does not call StateHasChanged itself, so the new height reaches the
        /// cards on a later render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
            var btnHeight = await JS.InvokeAsync<object>("GetHeightByElementId", "dump-height-change-cover-extra");
            if (btnHeight != null)
            {
                ViewModel.IncludedExtrasOptionsHeight = btnHeight + "px";
            }
        }

        private async Task RefreshPageWhenSelectedCover((string, string) Value)
        {
            // The flag is cleared before the modal opens. On confirm, the code is stored and the
            // flag is set back to true before SelectCoverCommand runs, so the command sees it set.
            if (ViewModel.UpdatingFromClosedExtrasProduct(Value.Item2))
            {
                ViewModel.ChangeCoverRequestHelper.UpdatingFromClosedExtrasProduct = false;
                var shouldContinue = await ShowModalAndShouldContinue(ViewModel.CurrentExtrasProductName);
                if (shouldContinue)
                {
                    ViewModel.ChangeCoverRequestHelper.SelectedExtrasCode = Value.Item2;
                    ViewModel.ChangeCoverRequestHelper.UpdatingFromClosedExtrasProduct = true;
                    await ViewModel.SelectCoverCommand.ExecuteAsync(Value.Item1);
                }
                else
                {
                    // On decline the previous selection stays, the flag remains false and the page
                    // is not re-rendered.
                    return;
                }
            }
            else
            {
                ViewModel.ChangeCoverRequestHelper.SelectedExtrasCode = Value.Item2;
                await ViewModel.SelectCoverCommand.ExecuteAsync(Value.Item1);
            }

            StateHasChanged();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Opens ConfirmSwitchCoverPage with the current product name as CoverName. The dialog has
        /// no close button and ignores background clicks. Only a confirmed result returns true; a
        /// cancelled or any other result returns false.
        /// </summary>
        private async Task<bool> ShowModalAndShouldContinue(string currentProductName)
        {
            var parameters = new ModalParameters();
            parameters.Add("CoverName", currentProductName);
            var modalOptions = new ModalOptions
            {
                PositionCustomClass = "modal-dialog-position",
                HideCloseButton = true,
                DisableBackgroundCancel = true
            };

            var modal = ModalService.Show<ConfirmSwitchCoverPage>(string.Empty, parameters, modalOptions);
            var modalResult = await modal.Result;
            if (modalResult.Cancelled)
            {
                return false;
            }

            if (modalResult.Confirmed)
            {
                return true;
            }

            return false;
        }
    }
}
