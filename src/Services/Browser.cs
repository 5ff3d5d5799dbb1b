/*
 * Opens the uri in a new browser tab by calling window.open through JS interop; the launch mode is
 * ignored.
 */
using Microsoft.JSInterop;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Opens a web page in a new browser tab.</summary>
    public class Browser : IBrowser
    {
        private readonly IJSRuntime _jsRuntime;

        public Browser(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public async Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            await _jsRuntime.InvokeVoidAsync("open", uri, "_blank");
        }
    }
}
