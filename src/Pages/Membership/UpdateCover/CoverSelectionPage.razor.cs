/*
 * Lets the member pick which kind of cover to change, with radio buttons managed through
 * JavaScript. Choosing Hospital or Extras while the current product of that kind is inactive opens
 * ConfirmSwitchCoverPage before the choice is accepted. Next reads the checked radio value, parses
 * it into ChangeCoverType, and runs the view model's next command.
 */
using System;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Services;
using MobileHealthFund.Web.Shared;
using MvvmCross.Commands;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    [Layout(typeof(MenuLayout))]
    [Route("/membership/updatecover/coverselection")]
    public partial class CoverSelectionPage : ViewModelComponent<CoverSelectionViewModel>
    {
        [Inject]
        public ChangeCoverHelper ChangeCoverHelper { get; set; }

        private IModalService ModalService => UserDialogs.ModalService;

        /// <summary>
        /// A new GUID is generated for each page instance.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        private SubmitModel _model = new SubmitModel();

        class SubmitModel
        {
        }

        private async Task Next()
        {
            var selected = await JS.InvokeAsync<string>("getRadioValue", "radioCovers");

            // With no radio checked, nothing happens. A value that is not a ChangeCoverType name
            // makes Enum.Parse throw.
            if (selected != null)
            {
                ViewModel.SelectedCover = (ChangeCoverType) Enum.Parse(typeof(ChangeCoverType), selected);
                await ViewModel.NextCommand.ExecuteAsync(null);
            }
        }

        private async void btnClicked(ChangeCoverType type)
        {
            if (type != ChangeCoverType.All)
            {
                // The dialog applies only when the member currently holds that kind of cover and
                // its product is not active.
                if (type == ChangeCoverType.Extras && ViewModel.CurrentlyHasExtras && !ViewModel.IsCurrentExtrasProductActive
                    || type == ChangeCoverType.Hospital && ViewModel.CurrentlyHasHospital && !ViewModel.IsCurrentHospitalProductActive)
                {
                    // Unchecks the clicked option and restores the current selection on screen
                    // until the user confirms.
                    var legacyProduct = type == ChangeCoverType.Extras ? ViewModel.CurrentExtrasCoverName : ViewModel.CurrentHospitalCoverName;
                    // Revert to current selection
                    await JS.InvokeVoidAsync("setRadioChecked", ViewModel.SelectedCover.ToString());

                    // For example, if SelectedCover is All and Hospital is clicked: the radio
                    // returns to "All" and the current hospital cover name is shown. Continue sets
                    // Hospital and checks its radio, while Cancel keeps All.
                    var shouldContinue = await ShowModalAndContinue(legacyProduct);
                    if (shouldContinue)
                    {
                        ViewModel.SelectedCover = type;

                        await JS.InvokeVoidAsync("setRadioChecked", type.ToString());
                    }
                }
                else
                {
                    ViewModel.SelectedCover = type;
                }
            }
            else
            {
                // Choosing All never asks for confirmation.
                ViewModel.SelectedCover = type;
            }
        }

        private async Task<bool> ShowModalAndContinue(string productName)
        {
            var parameters = new ModalParameters()
                .Add("CoverName", productName);

            var result = await ModalService.Show<ConfirmSwitchCoverPage>("", parameters,
                new ModalOptions()
                {
                    PositionCustomClass = "modal-dialog-position",
                    HideCloseButton = true,
                    DisableBackgroundCancel = true
                }).Result;

            // Only a confirmed result returns true. Cancelled and any other result return false.
            if (result.Cancelled)
            {
                return false;
            }
            else if (result.Confirmed)
            {
                return true;
            }
            return false;
        }
    }
}
