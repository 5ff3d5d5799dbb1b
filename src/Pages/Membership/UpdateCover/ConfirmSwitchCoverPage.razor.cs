/*
 * Builds the confirmation dialog shown before switching away from a current cover. The warning
 * text comes from a resource string with the passed cover name inserted. The dialog closes as
 * either cancelled or OK(true), and the calling pages read that result to decide whether to
 * proceed.
 */
using System;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    public partial class ConfirmSwitchCoverPage  :  ViewModelDialogComponent<ConfirmSwitchCoverViewModel>
    {
        /// <summary>
        /// Supplied by the Blazored modal host that opened this component. It is used to close the
        /// dialog.
        /// </summary>
        [CascadingParameter]
        BlazoredModalInstance ModalInstance { get; set; }

        [Parameter]
        public String CoverName { get; set; }

        private String Message { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // CoverName is filled from the "CoverName" modal parameter before this runs.
            Message = String.Format(Fusion.MobileHealthFund.Core.Resources.CurrentActiveLegacyHospitalCoverNoLongerOfferedWarning, CoverName);
        }

        private async Task CancelClicked()
        {
            await ModalInstance.CancelAsync();
        }

        private async Task ContinueClicked()
        {
            await ModalInstance.CloseAsync(ModalResult.Ok(true));
        }
    }
}
