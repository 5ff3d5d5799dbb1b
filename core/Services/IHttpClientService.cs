namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>Hands out the app's named HTTP clients.</summary>
    public interface IHttpClientService
    {
        /// <summary>The client for calls made before sign-in, or with the member's token after it.</summary>
        HttpClient GetClient(bool authenticated);

        /// <summary>The client of the given registered name.</summary>
        HttpClient GetClient(string name);
    }

    public class HttpClientService : IHttpClientService
    {
        public const string Authenticated = "Authenticated";
        public const string Unauthenticated = "Unauthenticated";
        public const string Payment = "Payment";

        private readonly IHttpClientFactory _httpClientFactory;

        public HttpClientService(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public HttpClient GetClient(bool authenticated) => GetClient(authenticated ? Authenticated : Unauthenticated);

        public HttpClient GetClient(string name) => _httpClientFactory.CreateClient(name);
    }
}
