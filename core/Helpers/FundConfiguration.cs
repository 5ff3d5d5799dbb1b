namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>
    /// Where the fund's member API lives and how members sign in. BaseApiUrl points at the member API
    /// on this machine; the web app's appsettings.json or a test may set it before the app starts.
    /// </summary>
    public static class FundConfiguration
    {
        public static string BaseApiUrl { get; set; } = "http://localhost:5080";

        private static string _secondaryBaseApiUrl;

        /// <summary>The secondary API; unless set, the member API serves it too.</summary>
        public static string SecondaryBaseApiUrl
        {
            get => _secondaryBaseApiUrl ?? BaseApiUrl;
            set => _secondaryBaseApiUrl = value;
        }

        public static AuthenticationConfiguration Authentication { get; set; } = new AuthenticationConfiguration();
    }

    public class AuthenticationConfiguration
    {
        /// <summary>When set, the "OAuth" HttpClient is registered and sign-in exchanges codes there.</summary>
        public string OAuth2BaseUri { get; set; }

        /// <summary>The app's page the sign-in page sends the member back to with a code.</summary>
        public string RedirectUri { get; set; }

        /// <summary>When true the start page skips its form and signs in through the browser.</summary>
        public bool UseWebviewSignin { get; set; }

        /// <summary>Where the browser is sent to end the identity provider's session on sign out.</summary>
        public string SignOutUri { get; set; }
    }
}
