/*
 * Opens a uri in a new browser tab through window.open and reports success.
 */
using Microsoft.JSInterop;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Opens a link in a new browser tab.</summary>
    public class Launcher : ILauncher
    {
        private readonly IJSRuntime _jsRuntime;

        public Launcher(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public async Task<bool> TryOpenAsync(string uri)
        {
            await _jsRuntime.InvokeVoidAsync("open", uri, "_blank");
            // Returns true whether or not a tab opened, because the result of window.open is never
            // read.
            return true;
        }
    }
}
