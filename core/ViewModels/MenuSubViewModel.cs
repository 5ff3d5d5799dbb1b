/*
 * Shows one menu group's entries on a page of their own. Prepare takes the group item and its
 * title, and the two commands open an entry's page and log which entry was tapped.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>A group of the menu's entries shown on its own.</summary>
    public class MenuSubViewModel : BaseViewModel<MenuItem>
    {
        private MenuItem _menuItem = new MenuItem();

        public MenuSubViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            // Navigates by view model type, so each entry's ViewModelType decides which page
            // opens.
            ShowDetailViewCommand = new MvxAsyncCommand<Type>(viewModelType => NavigationService.Navigate(viewModelType));
            // Logs a "menu_tapped" event with the entry type's name under "item".
            SendMenuTappedEventCommand = new MvxCommand<MenuItemType>(type =>
                AnalyticsService.LogEvent("menu_tapped", new Dictionary<string, object> { ["item"] = type.ToString() }));
        }

        public MenuItem MenuItem { get => _menuItem; set => SetProperty(ref _menuItem, value); }

        public IMvxAsyncCommand<Type> ShowDetailViewCommand { get; }

        public IMvxCommand<MenuItemType> SendMenuTappedEventCommand { get; }

        public override void Prepare(MenuItem parameter)
        {
            MenuItem = parameter;
            Title = parameter.Title;
        }
    }
}
