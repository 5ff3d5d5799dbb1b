namespace Fusion.MobileHealthFund.Core.Models
{
    public enum CommunicationMethod
    {
        Sms,
        Email,
        None,
        Unknown,
    }

    /// <summary>A way the member can be sent a one-time code: a phone or an email address.</summary>
    public class MfaAuthenticator
    {
        public string Id { get; set; }

        /// <summary>"sms" or "email".</summary>
        public string OobChannel { get; set; }

        /// <summary>The number or address with most of it hidden, e.g. "04** *** 123".</summary>
        public string MaskedName { get; set; }

        public CommunicationMethod Method => string.Equals(OobChannel, "email", StringComparison.OrdinalIgnoreCase) ? CommunicationMethod.Email : CommunicationMethod.Sms;
    }

    /// <summary>What the member API answers to a username and password it accepts.</summary>
    public class SignInResponse
    {
        /// <summary>Names this sign-in while its one-time code is sent and checked.</summary>
        public string MfaToken { get; set; }

        public List<MfaAuthenticator> Authenticators { get; set; } = new List<MfaAuthenticator>();
    }

    /// <summary>A signed-in session: the token to send and when it stops being accepted.</summary>
    public class TokenResponse
    {
        public string Token { get; set; }

        public DateTimeOffset ExpiresUtc { get; set; }
    }

    /// <summary>A sign-in under way, handed from page to page until its code is checked.</summary>
    public class MfaSignIn
    {
        public string MfaToken { get; set; }

        public List<MfaAuthenticator> Authenticators { get; set; } = new List<MfaAuthenticator>();

        public MfaAuthenticator SelectedAuthenticator { get; set; }

        /// <summary>The page asked for before sign-in, if any.</summary>
        public Helpers.ViewModelNavigationParameters NavigationParameters { get; set; }
    }
}
