using Microsoft.AspNetCore.Components.WebAssembly.Http;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Sends requests without asking the browser for a CORS check.</summary>
    public class NoCorsMessageHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.SetBrowserRequestMode(BrowserRequestMode.NoCors);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
