/*
 * Adds the wording of the password and identity-check screens to the partial Resources class. All
 * of its parts compile into one class, so every property name must be unique across all these
 * files.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of registering, resetting and changing a password that only the view models show.</summary>
    public static partial class Resources
    {
        /// <summary>
        /// Describes the password rules to the member as plain text, so if the checks on a password
        /// change, this wording has to be edited by hand to match.
        /// </summary>
        public static string PasswordRequirements { get; } = "Your password must be at least 8 characters long and include an uppercase letter, a lowercase letter and a number.";
        public static string PasswordDoesNotMeetRequirements { get; } = "This password doesn't meet the requirements above.";
        public static string CurrentPasswordRequired { get; } = "Please enter your current password.";
        public static string LastNameRequired { get; } = "Please enter your last name.";
        /// <summary>
        /// Asks for DD/MM/YYYY, but VerificationRequest carries the birth date as "yyyy-MM-dd", so
        /// the member's entry has to be converted before it is sent.
        /// </summary>
        public static string DateOfBirthRequired { get; } = "Please enter your date of birth as DD/MM/YYYY.";
        public static string ResetPassword { get; } = "Reset password";
        public static string StepYourDetails { get; } = "Your details";
        public static string StepVerify { get; } = "Verify";
        public static string CodeErrorTitle { get; } = "We couldn't confirm your identity";
    }
}
