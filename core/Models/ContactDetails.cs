namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The kinds of phone number a person may have on file.</summary>
    public enum PhoneNumberType
    {
        Mobile,
        MobileSMS,
        Home,
        Work,
        WorkSMS,
    }

    /// <summary>The membership's two addresses.</summary>
    public enum AddressType
    {
        Home,
        Postal,
    }

    /// <summary>A phone number of a person; the number is empty when none is on file.</summary>
    public class MemberPhoneNumber
    {
        public PhoneNumberType Type { get; set; }

        public string Number { get; set; }

        public bool IsMobile => Type == PhoneNumberType.Mobile || Type == PhoneNumberType.MobileSMS;

        public string NumberOrEmptyIndicator => string.IsNullOrWhiteSpace(Number) ? Resources.EmptyIndicator : Number;
    }

    /// <summary>An email address of a person; the one in use is active.</summary>
    public class MemberEmailAddress
    {
        public string Email { get; set; }

        public bool IsActive { get; set; }

        public string EmailOrEmptyIndicator => string.IsNullOrWhiteSpace(Email) ? Resources.EmptyIndicator : Email;
    }

    /// <summary>
    /// How the fund reaches a person: their phone numbers and email, and the membership's home and
    /// postal addresses (no postal address means post goes to the home address).
    /// </summary>
    public class MemberContactDetails
    {
        public List<MemberPhoneNumber> PhoneNumbers { get; set; } = new List<MemberPhoneNumber>();

        public List<MemberEmailAddress> EmailAddresses { get; set; } = new List<MemberEmailAddress>();

        public Address HomeAddress { get; set; }

        public Address PostalAddress { get; set; }
    }

    /// <summary>How a person likes to hear from the fund, by kind of message and way of sending.</summary>
    public class CommsPrefs
    {
        /// <summary>Service and cover notices by email and SMS when true, by post when false.</summary>
        public bool MshipEmail { get; set; }

        public bool PromoEmail { get; set; }
        public bool PromoSms { get; set; }
        public bool PromoPost { get; set; }

        public bool OpticalPromoEmail { get; set; }
        public bool OpticalPromoSms { get; set; }
        public bool OpticalPromoPost { get; set; }

        public bool DentalPromoEmail { get; set; }
        public bool DentalPromoSms { get; set; }
        public bool DentalPromoPost { get; set; }

        /// <summary>Takes part in research and surveys.</summary>
        public bool Research { get; set; }

        public CommsPrefs Copy() => (CommsPrefs)MemberwiseClone();
    }
}
