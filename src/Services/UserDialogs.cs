/*
 * Shows alerts and confirmations as ConfirmDialog modals through a static modal service. Each call
 * builds the dialog's parameters from the config, falls back to the Ok and Cancel resources for
 * missing button texts and awaits the modal's result. The modal therefore stays open until the
 * member answers. Calls fail while no layout has set the service.
 */
using Acr.UserDialogs;
using Blazored.Modal;
using Blazored.Modal.Services;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Shows alerts and confirmations as ConfirmDialog modals of the current layout.</summary>
    public class UserDialogs : IUserDialogs
    {
        /// <summary>Set by each layout as it starts, from the modal service it is given.</summary>
        public static IModalService ModalService { get; set; }

        /// <summary>
        /// One shared set of options: a background click does not close the modal and there is no
        /// header or close button, so only the dialog's own buttons end it.
        /// </summary>
        private static readonly ModalOptions Options = new ModalOptions
        {
            DisableBackgroundCancel = true,
            HideHeader = true,
            HideCloseButton = true,
            PositionCustomClass = "modal-dialog-position",
        };

        public async Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null)
        {
            var parameters = new ModalParameters()
                .Add(nameof(ConfirmDialog.Title), config.Title)
                .Add(nameof(ConfirmDialog.Message), config.Message)
                .Add(nameof(ConfirmDialog.OkText), config.OkText ?? Fusion.MobileHealthFund.Core.Resources.Ok);
            // The task completes only when the dialog closes; the title goes both to the hidden
            // header and to the dialog itself.
            await ModalService.Show<ConfirmDialog>(config.Title, parameters, Options).Result;
        }

        public async Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            var parameters = new ModalParameters()
                .Add(nameof(ConfirmDialog.Title), config.Title)
                .Add(nameof(ConfirmDialog.Message), config.Message)
                .Add(nameof(ConfirmDialog.OkText), config.OkText ?? Fusion.MobileHealthFund.Core.Resources.Ok)
                .Add(nameof(ConfirmDialog.CancelText), config.CancelText ?? Fusion.MobileHealthFund.Core.Resources.Cancel);
            var result = await ModalService.Show<ConfirmDialog>(config.Title, parameters, Options).Result;
            // Only an uncancelled close that returns the boxed value true counts as yes; any other
            // data counts as no.
            return !result.Cancelled && result.Data is true;
        }
    }
}
