/*
 * Forwards analytics calls from the app's shared service interface to a JavaScript function named
 * logEvent through Blazor's IJSRuntime. Events pass their name and parameter dictionary straight
 * through, screen changes become one more event, and the user ID and user property calls do
 * nothing.
 */
using Fusion.MobileHealthFund.Core.Services;
using Microsoft.JSInterop;

namespace MobileHealthFund.Web.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        private IJSRuntime _jsRuntime;

        public AnalyticsService(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public async void LogEvent(string name, IDictionary<string, object> parameters)
        {
            await _jsRuntime.InvokeVoidAsync("logEvent", name, parameters);
        }

        public async void SetCurrentScreen(string screenName, string screenClass)
        {
            // The anonymous object is serialized as the parameters argument, so the JavaScript
            // side receives screen_name and screen_class keys.
            await _jsRuntime.InvokeVoidAsync("logEvent", "screen_view", new
            {
                screen_name = screenName,
                screen_class = screenClass
            });
        }

        public void SetUserId(string userId)
        {

        }

        public void SetUserProperty(string name, string value)
        {

        }
    }
}
