using Fusion.MobileHealthFund.Core.Helpers;
using MvvmCross.Navigation;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>Where a member goes once signed in: the page they asked for, else home.</summary>
    public static class SignInCompletion
    {
        public static async Task GoOn(IMvxNavigationService navigationService, IDeepLinkHelper deepLinkHelper, ViewModelNavigationParameters navigationParameters)
        {
            if (navigationParameters?.ViewModelType != null)
            {
                await deepLinkHelper.NavigationToDeeplink(navigationParameters);
            }
            else
            {
                await navigationService.Navigate<RootViewModel>();
            }
        }
    }
}
