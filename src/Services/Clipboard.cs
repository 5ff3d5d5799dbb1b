/*
 * Copies text to the system clipboard through the browser's navigator.clipboard.writeText, and
 * awaits the interop call.
 */
using Microsoft.JSInterop;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    public class Clipboard : IClipboard
    {
        private readonly IJSRuntime _jsRuntime;

        public Clipboard(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public async Task SetTextAsync(string text)
        {
            await _jsRuntime.InvokeVoidAsync("navigator.clipboard.writeText", text);
        }
    }
}
