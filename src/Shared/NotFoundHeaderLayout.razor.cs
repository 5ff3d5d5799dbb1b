/*
 * A header layout that hands its cascaded modal service to `UserDialogs` on initialization. It
 * offers two navigation actions through the MvvmCross navigation service: one to `StartViewModel`
 * and one to `RootViewModel`. It also records cookie consent in user settings and re-renders so
 * the change shows at once.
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
    public partial class NotFoundHeaderLayout : LayoutComponentBase
    {
        [Inject]
        public IMvxNavigationService NavigationService { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        public IUserSettings UserSettings { get; set; }

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        [CascadingParameter]
        public IModalService ModalService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            UserDialogs.ModalService = this.ModalService;

            await Task.CompletedTask;
        }

        private async Task NavigateToSignIn()
        {
            // Navigation goes by view model type, so the navigation service chooses the target
            // rather than a fixed path.
            await NavigationService.Navigate<StartViewModel>();
        }

        private async Task NavigateToHome()
        {
            // The same pattern as above, targeting `RootViewModel`.
            await NavigationService.Navigate<RootViewModel>();
        }

        private void OnClickCookie()
        {
            // Consent is stored before `StateHasChanged`, so the re-render sees the new value.
            UserSettings.HasCookieConsent = true;
            this.StateHasChanged();
        }
    }
}
