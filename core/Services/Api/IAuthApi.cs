/*
 * Declares the Refit sign-in calls and their request records. A password sign-in is followed by a
 * multi-factor step: a code is requested, then verified for a TokenResponse. An OAuth code can be
 * exchanged for a TokenResponse directly.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's sign-in calls, made before the member has a token.</summary>
    public interface IAuthApi
    {
        [Post("/api/auth/signin")]
        Task<SignInResponse> SignIn([Body] SignInRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Returns no body; it only asks for a code to be sent to the chosen authenticator.
        /// </summary>
        [Post("/api/auth/mfa/challenge")]
        Task SendMfaCode([Body] MfaChallengeRequest request, CancellationToken cancellationToken);

        [Post("/api/auth/mfa/verify")]
        Task<TokenResponse> VerifyMfaCode([Body] MfaVerifyRequest request, CancellationToken cancellationToken);

        [Post("/api/auth/oauth/token")]
        Task<TokenResponse> ExchangeOAuthCode([Body] OAuthCodeRequest request, CancellationToken cancellationToken);
    }

    public record SignInRequest(string Username, string Password);

    /// <summary>
    /// Carries the same MfaToken field as MfaVerifyRequest, so the caller has to keep that value
    /// between SendMfaCode and VerifyMfaCode.
    /// </summary>
    public record MfaChallengeRequest(string MfaToken, string AuthenticatorId);

    public record MfaVerifyRequest(string MfaToken, string Code);

    /// <summary>
    /// Holds only the code.
    /// </summary>
    public record OAuthCodeRequest(string Code);
}
