using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;
using Xamarin.Essentials.Interfaces;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The start page: register, or sign in through the browser's sign-in page where the fund uses
    /// one. The sign-in form itself is SignInViewModel's.
    /// </summary>
    [AllowAnonymousAccess]
    public class StartViewModel : BaseViewModel<ViewModelNavigationParameters>
    {
        private readonly IWebAuthenticator _webAuthenticator;

        /// <summary>The page asked for before sign-in, handed on to the sign-in form.</summary>
        public ViewModelNavigationParameters _viewModelNavigationParameters;

        public StartViewModel(IBvmConstructor bvmConstructor, IWebAuthenticator webAuthenticator) : base(bvmConstructor)
        {
            _webAuthenticator = webAuthenticator;
        }

        public override void Prepare(ViewModelNavigationParameters parameter)
        {
            _viewModelNavigationParameters = parameter;
        }

        public IMvxAsyncCommand RegisterCommand => new MvxAsyncCommand(() => NavigationService.Navigate<RegisterViewModel>());

        /// <summary>Sends the member to the fund's sign-in page, which comes back to /openidcallback.</summary>
        public IMvxAsyncCommand SignInCommand => new MvxAsyncCommand(async () =>
        {
            var authorizeUri = new Uri($"{FundConfiguration.Authentication.OAuth2BaseUri.TrimEnd('/')}/oauth/authorize?redirect_uri={Uri.EscapeDataString(FundConfiguration.Authentication.RedirectUri)}");
            await _webAuthenticator.AuthenticateAsync(authorizeUri, new Uri(FundConfiguration.Authentication.RedirectUri));
        });
    }
}
