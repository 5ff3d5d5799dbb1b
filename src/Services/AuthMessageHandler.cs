/*
 * A message handler that puts the stored bearer token on each outgoing request before passing it
 * down the chain.
 */
using System.Net.Http.Headers;
using Fusion.MobileHealthFund.Core.Helpers;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Adds the signed-in member's token to each request.</summary>
    public class AuthMessageHandler : DelegatingHandler
    {
        private readonly IUserSettings _userSettings;

        public AuthMessageHandler(IUserSettings userSettings)
        {
            _userSettings = userSettings;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The token is read for every request, so a sign-in or sign-out counts from the next
            // call on.
            var token = await _userSettings.GetToken();
            // With a null, empty or blank token, the request goes out without an Authorization
            // header.
            if (!string.IsNullOrWhiteSpace(token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
