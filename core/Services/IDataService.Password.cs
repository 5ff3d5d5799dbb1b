using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>Finds the member without online access the details belong to, and where a code can go.</summary>
        Task<PasswordReset> StartRegistration(MembershipVerification verification, CancellationToken cancellationToken);

        /// <summary>Finds the registered member the details belong to, and where a code can go.</summary>
        Task<PasswordReset> StartPasswordReset(MembershipVerification verification, CancellationToken cancellationToken);

        /// <summary>Has the member API send the registration or reset's code by the chosen phone or email.</summary>
        Task SendPasswordCode(PasswordReset reset, Communication communication, CancellationToken cancellationToken);

        Task VerifyPasswordCode(PasswordReset reset, string code, CancellationToken cancellationToken);

        /// <summary>Sets the password of a registration or reset whose code was confirmed.</summary>
        Task SetPassword(PasswordReset reset, string password, CancellationToken cancellationToken);

        /// <summary>Changes the signed-in member's password.</summary>
        Task ChangePassword(string currentPassword, string newPassword, CancellationToken cancellationToken);
    }
}
