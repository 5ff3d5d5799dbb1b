namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The details a member proves who they are with: membership ID, last name and birth date.</summary>
    public class MembershipVerification
    {
        /// <summary>The membership ID the member types.</summary>
        public string Username { get; set; }

        public string LastName { get; set; }

        public DateTime? DateOfBirth { get; set; }
    }

    /// <summary>A way a registration or reset code can be sent: a phone or an email address.</summary>
    public class Communication : MfaAuthenticator
    {
        /// <summary>The number or address as the member API gives it out, that is masked.</summary>
        public string Contact => MaskedName;

        public string MaskContact => MaskedName;

        /// <summary>The member API lists only the ways a code can be sent.</summary>
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// A password being set by a member who proved who they are, handed from page to page: a reset,
    /// or a registration for online access.
    /// </summary>
    public class PasswordReset
    {
        /// <summary>Names this reset at the member API until the new password is set.</summary>
        public string Token { get; set; }

        public List<Communication> Communications { get; set; } = new List<Communication>();

        public bool IsRegistration { get; set; }

        /// <summary>Where the code was sent.</summary>
        public Communication SelectedCommunication { get; set; }

        public string NewPassword { get; set; }
    }
}
