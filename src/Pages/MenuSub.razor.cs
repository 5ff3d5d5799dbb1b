/*
 * Renders the child entries of a single menu item as a list of buttons, each with an SvgImage icon
 * and its title, and applies the main menu's selection rules to them. The view model is
 * initialized before the component subscribes to its PropertyChanged event. Each event triggers a
 * redraw, and Dispose removes the subscription.
 */
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using System.ComponentModel;
using MobileHealthFund.Web.Extensions;
using Microsoft.AspNetCore.Components.Web;
using Xamarin.Essentials;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Pages
{
    public class MenuSub : ComponentBase, System.IDisposable
    {
        private const string CssScope = "b-hzcbgr8uq7";

        [Parameter]
        public MenuSubViewModel ViewModel { get; set; }

        [Inject]
        public NavigationHelper NavigationHelper { get; set; }

        [Inject]
        public MenuHelper MenuHelper { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        public Acr.UserDialogs.IUserDialogs UserDialogs { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "ul");
            builder.AddAttribute(1, "class", "nav flex-column menu-list submenu-backgroundcolor");
            builder.AddAttribute(2, CssScope);

            // Entries come from ViewModel.MenuItem.MenuItems, filtered to visible ones, so both
            // ViewModel and its MenuItem must be set before the first render.
            foreach (var item in ViewModel.MenuItem.MenuItems.Where(i => i.IsVisible))
            {
                builder.OpenElement(3, "li");
                builder.AddAttribute(4, "class", "px-3 py-1");
                builder.AddAttribute(5, CssScope);
                builder.OpenElement(6, "button");
                builder.AddAttribute(7, "type", "button");
                builder.AddAttribute(8, "class", "btn btn-menuitem");
                // Only clicks are handled; a native button already turns an Enter press into a
                // click, so no key handler is needed.
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MenuItemSelected(item)));
                builder.AddAttribute(10, CssScope);
                builder.OpenComponent<SvgImage>(11);
                builder.AddAttribute(12, "Id", item.Type.GetIconId());
                builder.AddAttribute(13, "ClassName", "menu-icon");
                builder.AddAttribute(14, "Height", (int?)24);
                builder.AddAttribute(15, "Width", (int?)24);
                builder.CloseComponent();
                builder.AddMarkupContent(16, "\n                \n                ");
                builder.OpenElement(17, "span");
                builder.AddAttribute(18, "class", "menu-text");
                builder.AddAttribute(19, CssScope);
                builder.AddContent(20, item.Title);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        protected async override Task OnInitializedAsync()
        {
            // Changes raised while Initialize runs trigger no redraw, because the subscription
            // comes afterwards; the render that follows OnInitializedAsync shows their result
            // anyway.
            await ViewModel.Initialize();

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // ViewModel may never have been supplied, so the unsubscribe is guarded.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Narrower than the main menu's handler: there is no keyboard filter, no submenu toggling
        /// and no CloseMenuAction. Enabled items open a detail view or run their function, and
        /// disabled ones only alert with their informational message.
        /// </summary>
        private async Task MenuItemSelected(MenuItem item)
        {
            var rootViewModel = NavigationHelper.RootViewModel;

            ViewModel?.SendMenuTappedEventCommand.Execute(item.Type);

            if (item.IsEnabled)
            {
                if (item.ViewModelType != null)
                {
                    await rootViewModel.ShowDetailViewCommand.ExecuteAsync(item.ViewModelType);
                }
                else if (item.MenuFunction != null)
                {
                    await item.MenuFunction();
                }
            }
            else if (!string.IsNullOrWhiteSpace(item.InformationalMessage))
            {
                await UserDialogs.AlertAsync(new Acr.UserDialogs.AlertConfig() { Title = item.InformationalMessage, OkText = Resources.Ok });
            }
        }
    }
}
