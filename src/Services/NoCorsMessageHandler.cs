using Microsoft.AspNetCore.Components.WebAssembly.Http;

namespace MobileHealthFund.Web.Services
{
    /// <summary>
    /// Sends requests in the browser's CORS mode: a no-cors response is opaque (no status, no body),
    /// so the app could not read the payment gateway's answer.
    /// </summary>
    public class NoCorsMessageHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.SetBrowserRequestMode(BrowserRequestMode.Cors);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
