/*
 * Holds the injected HTTP, settings and device services and builds a fresh Refit client for each
 * call through Api. Sign-in goes through the client without a member token: SignIn's response is
 * returned unchanged, while VerifyMfaCode and SignInWithOAuthCode both end in KeepSession, which
 * stores the token and its expiry. Calls made after that go through the signed-in client, which
 * adds the stored token.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;
using Refit;
using Xamarin.Essentials.Interfaces;

namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>
    /// Calls the fund's member API through the app's named HTTP clients: "Unauthenticated" before
    /// sign-in, "Authenticated" (which adds the member's token) after it. Split by job into partial
    /// files.
    /// </summary>
    public partial class DataService : IDataService
    {
        /// <summary>
        /// Hands out the named HTTP clients that Api and the payment partial build on.
        /// </summary>
        private readonly IHttpClientService _httpClientService;
        /// <summary>
        /// Holds the session token and expiry written by KeepSession.
        /// </summary>
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// Source of the device details sent by UpdateDeviceDetails.
        /// </summary>
        private readonly IDeviceInfo _deviceInfo;

        public DataService(IHttpClientService httpClientService, IUserSettings userSettings, IDeviceInfo deviceInfo)
        {
            _httpClientService = httpClientService;
            _userSettings = userSettings;
            _deviceInfo = deviceInfo;
        }

        /// <summary>A client for one of the member API's interfaces.</summary>
        private T Api<T>(bool authenticated = true) => RestService.For<T>(_httpClientService.GetClient(authenticated));

        /// <summary>
        /// The response is passed back as the API gives it; no token is stored here.
        /// </summary>
        public Task<SignInResponse> SignIn(string username, string password, CancellationToken cancellationToken)
        {
            return Api<IAuthApi>(false).SignIn(new SignInRequest(username, password), cancellationToken);
        }

        /// <summary>
        /// Asks for a code to be sent by the chosen authenticator, identified by its Id.
        /// </summary>
        public Task SendMfaCode(string mfaToken, MfaAuthenticator authenticator, CancellationToken cancellationToken)
        {
            return Api<IAuthApi>(false).SendMfaCode(new MfaChallengeRequest(mfaToken, authenticator.Id), cancellationToken);
        }

        /// <summary>
        /// A correct code gives a token, which KeepSession stores before this task ends, so
        /// signed-in calls can follow at once.
        /// </summary>
        public async Task VerifyMfaCode(string mfaToken, string code, CancellationToken cancellationToken)
        {
            await KeepSession(await Api<IAuthApi>(false).VerifyMfaCode(new MfaVerifyRequest(mfaToken, code), cancellationToken));
        }

        /// <summary>
        /// Exchanges an OAuth code for a token and stores it through KeepSession, the same as a
        /// verified MFA code.
        /// </summary>
        public async Task SignInWithOAuthCode(string code, CancellationToken cancellationToken)
        {
            await KeepSession(await Api<IAuthApi>(false).ExchangeOAuthCode(new OAuthCodeRequest(code), cancellationToken));
        }

        /// <summary>
        /// Writes both the token and its UTC expiry to user settings, with the token awaited first,
        /// then the expiry set.
        /// </summary>
        private async Task KeepSession(TokenResponse tokenResponse)
        {
            await _userSettings.SetToken(tokenResponse.Token);
            _userSettings.TokenExpires = tokenResponse.ExpiresUtc;
        }

        public Task<Membership> GetMembership(CancellationToken cancellationToken)
        {
            return Api<IMembershipApi>().GetMembership(cancellationToken);
        }

        /// <summary>
        /// The fund's own contact details need no sign-in, so they are readable from pre-sign-in
        /// screens.
        /// </summary>
        public Task<FundContactDetails> GetContactDetails(CancellationToken cancellationToken)
        {
            return Api<IFundApi>(false).GetContactDetails(cancellationToken);
        }

        public Task UpdateDeviceDetails(CancellationToken cancellationToken)
        {
            // The platform is sent as its enum name text, with the model, maker and version string
            // as the device gives them.
            var details = new DeviceDetails(_deviceInfo.Model, _deviceInfo.Manufacturer, _deviceInfo.Platform.ToString(), _deviceInfo.VersionString);
            return Api<IMembershipApi>().UpdateDeviceDetails(details, cancellationToken);
        }
    }
}
