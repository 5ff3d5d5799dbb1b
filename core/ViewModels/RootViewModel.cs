using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>The signed-in app's frame: it sets up the dashboard and the menu, and opens their pages.</summary>
    public class RootViewModel : BaseViewModel
    {
        public RootViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            ShowDetailViewCommand = new MvxAsyncCommand<Type>(viewModelType => NavigationService.Navigate(viewModelType));
        }

        /// <summary>Opens the page of the given view model type.</summary>
        public IMvxAsyncCommand<Type> ShowDetailViewCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (!AuthenticationHelper.IsAuthenticated)
            {
                return;
            }
            // A new dashboard and menu for each visit home, so they show the signed-in member's
            // data as it is now.
            await NavigationService.Navigate<DashboardViewModel>();
            await NavigationService.Navigate<MenuViewModel>();
        }
    }
}
