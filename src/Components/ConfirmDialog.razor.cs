/*
 * Confirmation dialog body for Blazored.Modal. Both buttons close the cascaded modal instance with
 * an Ok result carrying a boolean, so callers get true on confirm and false on cancel.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components
{
    public partial class ConfirmDialog : ComponentBase
    {
        [CascadingParameter]
        BlazoredModalInstance ModalInstance { get; set; }

        [Parameter]
        public string Title { get; set; }

        [Parameter]
        public string Message { get; set; }

        [Parameter]
        public string OkText { get; set; }

        [Parameter]
        public string CancelText { get; set; }

        async Task Ok()
        {
            await ModalInstance.CloseAsync(ModalResult.Ok(true));
        }

        async Task Cancel()
        {
            await ModalInstance.CloseAsync(ModalResult.Ok(false));
        }
    }
}
