/*
 * A layout with a collapsible sidebar menu. Its state is `_collapseSidebar`, which sets the
 * sidebar CSS class, the menu button image and the content blur. `HamburgerClicked` is the one
 * place that flips this state. `Navigate`, `MenuItemClicked` and `BlurClicked` call it only while
 * the menu is open, so they can close the menu but never open it. The layout re-renders when the
 * navigation helper's `MenuViewModel` or the contact view model's `Phone` changes, and it records
 * cookie consent on request.
 */
using Blazored.LocalStorage;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Services;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Extensions;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Services;
using System.ComponentModel;

namespace MobileHealthFund.Web.Shared
{
    public partial class MenuLayout : LayoutComponentBase
    {
        [Inject]
        public IUserSettings UserSettings { get; set; }

        [Inject]
        public MenuHelper MenuHelper { get; set; }

        [Inject]
        public NavigationHelper NavigationHelper { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        public AssetManifest AssetManifest { get; set; }

        [Inject]
        public ContactUsWebViewModel ContactUsWebViewModel { get; set; }

        [CascadingParameter]
        public IModalService ModalService { get; set; }

        /// <summary>
        /// True means the menu is hidden; the layout starts collapsed. `_menuBtnImageId` and
        /// `_contentBlur` stay in step with this flag only because `HamburgerClicked` recomputes
        /// all three together.
        /// </summary>
        private bool _collapseSidebar = true;
        private string _menuBtnImageId = "titlebar_dashboard_hamburger"; // otherwise it will be titlebar_dashboard_menu_close
        private string _menuClass;
        private string _contentBlur;

        private bool _showFeedbackDiv = true;

        /// <summary>
        /// For example, while collapsed the sidebar gets "sidebar menu-collapsed", and once opened
        /// just "sidebar".
        /// </summary>
        private string SidebarCssClass => _collapseSidebar ? "sidebar menu-collapsed" : "sidebar";

        private void ToggleSidebar()
        {
        }

        private async Task Navigate(WebMenuItemType type)
        {
            await Task.CompletedTask;

            NavigationManager.NavigateTo(type.GetPath());

            // `HamburgerClicked` toggles rather than closes, so this guard is needed: calling it
            // while collapsed would open the menu after navigating.
            if (!this._collapseSidebar)
            {
                this.HamburgerClicked();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Hands the cascaded modal service to `UserDialogs`, so dialogs shown through it use
            // this layout's service.
            UserDialogs.ModalService = this.ModalService;

            NavigationHelper.PropertyChanged += NavigationHelperPropertyChanged;

            await base.OnInitializedAsync();

            // Awaited before subscribing, so `Phone` changes raised while `Initialize` runs do not
            // reach `ContactUsWebViewModelPropertyChanged`.
            await ContactUsWebViewModel.Initialize();

            ContactUsWebViewModel.PropertyChanged += ContactUsWebViewModelPropertyChanged;
        }

        [Inject]
        private IJSRuntime JS { get; set; }

        private void HamburgerClicked()
        {
            this._collapseSidebar = !this._collapseSidebar;

            // Both values follow the new state: opening the menu gives the close image and the
            // "blur" class, and collapsing restores the hamburger image and an empty class.
            _menuBtnImageId = this._collapseSidebar ? "titlebar_dashboard_hamburger" : "titlebar_dashboard_menu_close";
            _contentBlur = this._collapseSidebar ? "" : "blur";

            // On collapse, the script function `document.menu.enableButtons` is called. On open,
            // focus moves to the Home item's element in the main menu scope.
            if (this._collapseSidebar)
            {
                JS.InvokeVoidAsync("document.menu.enableButtons");
            }
            else
            {
                JS.InvokeVoidAsync("SetFocusToElement", WebMenuItemType.Home.GetElementId(WebMenuScope.MainMenu));
            }
        }

        private void MenuItemClicked()
        {
            // Clicking a menu item only closes an open menu; when the menu is already collapsed
            // nothing changes.
            if (!this._collapseSidebar)
            {
                this.HamburgerClicked();
            }
        }

        private void BlurClicked()
        {
            // A click on the blurred content closes the open menu in the same way.
            if (!this._collapseSidebar)
            {
                this.HamburgerClicked();
            }
        }

        private void NavigationHelperPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Only a `MenuViewModel` change forces a redraw; every other property notification
            // from the helper is ignored.
            if (eventArgs.PropertyName == nameof(NavigationHelper.MenuViewModel))
            {
                this.StateHasChanged();
            }
        }

        private void ContactUsWebViewModelPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == nameof(ContactUsWebViewModel.Phone))
            {
                this.StateHasChanged();
            }
        }

        private void OnClickCookie()
        {
            // Stores consent in user settings, then re-renders at once so the markup reflects the
            // new value.
            UserSettings.HasCookieConsent = true;
            this.StateHasChanged();
        }
    }
}
