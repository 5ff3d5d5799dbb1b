/*
 * A header layout that hands its cascaded modal service to `UserDialogs` on initialization. It
 * offers a single navigation action, to `StartViewModel`, through the MvvmCross navigation
 * service, and records cookie consent in user settings.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Services;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Services;
using MvvmCross.Navigation;

namespace MobileHealthFund.Web.Shared
{
    public partial class RegisterHeaderLayout : LayoutComponentBase
    {
        [Inject]
        public IMvxNavigationService NavigationService { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        public IUserSettings UserSettings { get; set; }

        [CascadingParameter]
        public IModalService ModalService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            UserDialogs.ModalService = this.ModalService;

            await Task.CompletedTask;
        }

        private async Task NavigateToSignIn()
        {
            // Navigation goes by view model type through the injected service, not by URL.
            await NavigationService.Navigate<StartViewModel>();
        }

        private void OnClickCookie()
        {
            // Set first, then re-rendered, so the markup immediately reflects the stored consent.
            UserSettings.HasCookieConsent = true;
            this.StateHasChanged();
        }
    }
}
