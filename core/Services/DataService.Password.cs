/*
 * Runs registration and password reset before sign-in, and password change after it. Either start
 * call gives a PasswordReset whose Token carries the flow through SendPasswordCode,
 * VerifyPasswordCode and SetPassword, in that order. Only ChangePassword uses the signed-in
 * client; the rest use the client without a member token.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public async Task<PasswordReset> StartRegistration(MembershipVerification verification, CancellationToken cancellationToken)
        {
            var registration = await Api<IPasswordApi>(false).StartRegistration(Request(verification), cancellationToken);
            // Both start calls answer with the same PasswordReset type, so this flag, set here
            // rather than by the API, is what lets callers tell registration from a reset.
            registration.IsRegistration = true;
            return registration;
        }

        public Task<PasswordReset> StartPasswordReset(MembershipVerification verification, CancellationToken cancellationToken) =>
            Api<IPasswordApi>(false).StartPasswordReset(Request(verification), cancellationToken);

        /// <summary>
        /// Username and last name are trimmed, and a null stays null through the ?. operators; the
        /// birth date goes as yyyy-MM-dd, so 5 March 1990 becomes "1990-03-05".
        /// </summary>
        private static VerificationRequest Request(MembershipVerification verification) =>
            new VerificationRequest(verification.Username?.Trim(), verification.LastName?.Trim(), verification.DateOfBirth?.ToString("yyyy-MM-dd"));

        public Task SendPasswordCode(PasswordReset reset, Communication communication, CancellationToken cancellationToken) =>
            Api<IPasswordApi>(false).SendPasswordCode(new PasswordCodeRequest(reset.Token, communication.Id), cancellationToken);

        public Task VerifyPasswordCode(PasswordReset reset, string code, CancellationToken cancellationToken) =>
            Api<IPasswordApi>(false).VerifyPasswordCode(new PasswordCodeVerifyRequest(reset.Token, code), cancellationToken);

        public Task SetPassword(PasswordReset reset, string password, CancellationToken cancellationToken) =>
            Api<IPasswordApi>(false).SetPassword(new SetPasswordRequest(reset.Token, password), cancellationToken);

        /// <summary>
        /// Needs a signed-in member, unlike the reset steps above, since no reset token is sent.
        /// </summary>
        public Task ChangePassword(string currentPassword, string newPassword, CancellationToken cancellationToken) =>
            Api<IPasswordApi>().ChangePassword(new ChangePasswordRequest(currentPassword, newPassword), cancellationToken);
    }
}
