namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>What the app remembers about the member on this device.</summary>
    public interface IUserSettings
    {
        bool IsFundDetermined { get; set; }

        bool HasRegistered { get; set; }

        bool HasCookieConsent { get; set; }

        /// <summary>When the stored token stops being accepted; the past once signed out.</summary>
        DateTimeOffset TokenExpires { get; set; }

        /// <summary>The username given at sign-in, kept while the MFA steps run.</summary>
        string Username { get; set; }

        Task<string> GetToken();

        Task SetToken(string token);

        /// <summary>The person of the membership the member acts as; 0 when none is chosen.</summary>
        Task<int> GetPersonId();

        Task SetPersonId(int personId);

        /// <summary>Forgets the session: token, expiry and person.</summary>
        void ClearSession();
    }
}
