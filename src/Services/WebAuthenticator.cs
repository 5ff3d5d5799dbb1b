using Microsoft.AspNetCore.Components;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>
    /// Sends the browser to the sign-in page; it comes back to the app's /openidcallback page, which
    /// finishes sign-in, so the task here never completes.
    /// </summary>
    public class WebAuthenticator : IWebAuthenticator
    {
        private readonly NavigationManager _navigationManager;

        public WebAuthenticator(NavigationManager navigationManager)
        {
            _navigationManager = navigationManager;
        }

        public Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            _navigationManager.NavigateTo(url.ToString(), forceLoad: true);
            return new TaskCompletionSource<WebAuthenticatorResult>().Task;
        }
    }
}
