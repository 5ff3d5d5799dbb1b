/*
 * A message handler that stamps each request with the platform name and, when known, this
 * assembly's version.
 */
namespace MobileHealthFund.Web.Services
{
    /// <summary>Tells the fund API which client and version is calling.</summary>
    public class CustomHeadersMessageHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // TryAddWithoutValidation skips the header's format checks and returns false rather
            // than throwing.
            request.Headers.TryAddWithoutValidation("X-Client-Platform", "Web");
            // This is the version of the assembly that holds this handler; when Version is null,
            // the version header is left off.
            var version = GetType().Assembly.GetName().Version?.ToString();
            if (!string.IsNullOrWhiteSpace(version))
            {
                request.Headers.TryAddWithoutValidation("X-Client-Version", version);
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
