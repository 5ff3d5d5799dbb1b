/*
 * Drives the hospital-cover choice step of a cover change. When a cover is picked, the page may
 * first ask for confirmation through a ConfirmSwitchCoverPage dialog, then records the chosen code
 * on the view model's change-cover request helper and runs the view model's select command. After
 * every render it reads three element heights through JavaScript and stores them on the view model
 * as CSS pixel strings.
 */
using System;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    [Route("/membership/updatecover/choosehospitalCover")]
    public partial class ChooseHospitalCoverPage : ViewModelComponent<ChooseHospitalCoverViewModel>
    {
        private IModalService ModalService => UserDialogs.ModalService;

        /// <summary>
        /// Only requests a re-render, with no other work.
        /// </summary>
        private async Task RefreshPageWhenToggle()
        {
            StateHasChanged();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Runs after every render, not only the first, because firstRender is only passed to the
        /// base, so the three height lookups repeat each time.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

            var includeDivHeight = await JS.InvokeAsync<object>("GetHeightByElementId", "dump-height-change-cover-hospital-include");
            var excludeDivHeight = await JS.InvokeAsync<object>("GetHeightByElementId", "dump-height-change-cover-hospital-exclude");
            var restrictedDivHeight = await JS.InvokeAsync<object>("GetHeightByElementId", "dump-height-change-cover-hospital-restricted");

            // A null result leaves the previous height on the view model. A returned value such as
            // 120 becomes "120px".
            if (includeDivHeight != null)
            {
                ViewModel.HospitalCoverIncludeCategoriesDivHeight = includeDivHeight.ToString() + "px";
            }

            if (excludeDivHeight != null)
            {
                ViewModel.HospitalCoverExcludeCategoriesDivHeight = excludeDivHeight.ToString() + "px";
            }

            if (restrictedDivHeight != null)
            {
                ViewModel.HospitalCoverRestrictedCategoriesDivHeight = restrictedDivHeight.ToString() + "px";
            }
        }

        private async Task RefreshPageWhenSelectedCover((string HospitalCoverCode, string ChangeCoverId) Value)
        {
            // The confirmation path clears UpdatingFromClosedHospitalProduct before the dialog. If
            // the user backs out, the flag stays false and the selected code and command are left
            // untouched.
            if (ViewModel.ShouldShowHospitalWarning(Value.ChangeCoverId))
            {
                ViewModel.ChangeCoverRequestHelper.UpdatingFromClosedHospitalProduct = false;
                var shouldContinue = await this.ShowModalAndShouldContinue(ViewModel.CurrentHospitalName);
                if (shouldContinue)
                {
                    ViewModel.ChangeCoverRequestHelper.SelectedHospitalCode = Value.ChangeCoverId;
                    // Only a confirmed switch sets this flag to true, and it is set before the
                    // command runs. The non-warning path below never touches the flag.
                    ViewModel.ChangeCoverRequestHelper.UpdatingFromClosedHospitalProduct = true;
                    await ViewModel.SelectCoverCommand.ExecuteAsync(Value.HospitalCoverCode);
                    this.StateHasChanged();
                    return;
                }
                else
                {
                    return;
                }
            }

            ViewModel.ChangeCoverRequestHelper.SelectedHospitalCode = Value.ChangeCoverId;
            await ViewModel.SelectCoverCommand.ExecuteAsync(Value.HospitalCoverCode);

            this.StateHasChanged();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Sends the cover name under the "CoverName" key, which must match the parameter name on
        /// ConfirmSwitchCoverPage. With no close button and background cancel disabled, the dialog
        /// can only end through its own handlers.
        /// </summary>
        private async Task<bool> ShowModalAndShouldContinue(string currentHospitalName)
        {
            var parameters = new ModalParameters()
                .Add("CoverName", currentHospitalName);

            var result = await ModalService.Show<ConfirmSwitchCoverPage>("", parameters,
                new ModalOptions()
                {
                    PositionCustomClass = "modal-dialog-position",
                    HideCloseButton = true,
                    DisableBackgroundCancel = true
                }).Result;

            if (result.Cancelled)
            {
                return false;
            }
            else if (result.Confirmed)
            {
                return true;
            }
            // A result that is neither cancelled nor confirmed also counts as not continuing.
            return false;
        }
    }
}
