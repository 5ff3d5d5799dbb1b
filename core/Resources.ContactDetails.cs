/*
 * Provides validation messages for contact fields and addresses, plus notices for details that
 * can't be changed online. None has a placeholder, so each is shown exactly as it stands.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the contact details and communication preferences view models.</summary>
    public static partial class Resources
    {
        /// <summary>
        /// Same wording as AddPeopleEmailInvalid, yet a property of its own.
        /// </summary>
        public static string ContactDetailsEmailInvalid { get; } = "Please enter a valid email address.";
        public static string ContactDetailsPhoneInvalid { get; } = "Please enter a valid phone number, including the area code.";
        public static string ContactDetailsMobileInvalid { get; } = "Please enter a valid mobile number.";
        public static string ContactDetailsLine1Required { get; } = "Please enter the street address.";
        public static string ContactDetailsSuburbRequired { get; } = "Please enter the suburb.";
        public static string ContactDetailsStateRequired { get; } = "Please choose the state.";
        /// <summary>
        /// The four digits here, like the area code the phone message asks for, are literal text
        /// that stays in step with the check only by hand.
        /// </summary>
        public static string ContactDetailsPostcodeInvalid { get; } = "Please enter a four-digit postcode.";
        public static string ContactDetailsNotEditable { get; } = "These details can't be changed online. Please contact us to change them.";
        public static string CommsPrefsFor { get; } = "Preferences for";
        public static string ContactDetailsAddressPolicyHolderOnly { get; } = "Only the policy holder can change the membership's addresses.";
    }
}
