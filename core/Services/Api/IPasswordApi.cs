using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>
    /// The member API's calls for registering for online access and resetting a password (before
    /// sign-in), and for changing it (signed in).
    /// </summary>
    public interface IPasswordApi
    {
        [Post("/api/register")]
        Task<PasswordReset> StartRegistration([Body] VerificationRequest request, CancellationToken cancellationToken);

        [Post("/api/password/reset")]
        Task<PasswordReset> StartPasswordReset([Body] VerificationRequest request, CancellationToken cancellationToken);

        [Post("/api/password/code")]
        Task SendPasswordCode([Body] PasswordCodeRequest request, CancellationToken cancellationToken);

        [Post("/api/password/code/verify")]
        Task VerifyPasswordCode([Body] PasswordCodeVerifyRequest request, CancellationToken cancellationToken);

        [Post("/api/password")]
        Task SetPassword([Body] SetPasswordRequest request, CancellationToken cancellationToken);

        [Post("/api/password/change")]
        Task ChangePassword([Body] ChangePasswordRequest request, CancellationToken cancellationToken);
    }

    /// <summary>The membership ID, last name and birth date ("yyyy-MM-dd") a member gave.</summary>
    public record VerificationRequest(string MembershipId, string LastName, string DateOfBirth);

    public record PasswordCodeRequest(string Token, string AuthenticatorId);

    public record PasswordCodeVerifyRequest(string Token, string Code);

    public record SetPasswordRequest(string Token, string Password);

    public record ChangePasswordRequest(string CurrentPassword, string NewPassword);
}
