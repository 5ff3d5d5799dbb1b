/*
 * A layout without a menu; on initialization it hands its cascaded modal service to `UserDialogs`,
 * so dialogs shown through `UserDialogs` use this layout's service.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Services;

namespace MobileHealthFund.Web.Shared
{
    public partial class NoMenuLayout : LayoutComponentBase
    {
        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [CascadingParameter]
        public IModalService ModalService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            UserDialogs.ModalService = this.ModalService;

            await Task.CompletedTask;
        }
    }
}
