using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>Takes the member on to a page that was asked for before sign-in.</summary>
    public interface IDeepLinkHelper
    {
        MvxViewModelInstanceRequest CreateViewModelRequest(ViewModelNavigationParameters viewModelNavigationParameters);

        Task NavigationToDeeplink(ViewModelNavigationParameters viewModelNavigationParameters);

        void SetAppHasInitilised();

        Task WaitForAppToInitialise();
    }
}
