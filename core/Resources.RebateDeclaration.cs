/*
 * Supplies every label, validation message and explanatory block of the rebate declaration screens
 * as get-only properties on the shared Resources class. Plain texts, one-placeholder format
 * strings and HTML fragments sit side by side here. The HTML ones are marked by the Html suffix
 * and must go to a view that renders markup. Validation messages spell out limits, such as digit
 * counts, to the member, so a change to a limit also needs a change to its message.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts only the rebate declaration view models show.</summary>
    public static partial class Resources
    {
        public static string RebateAddressLine1Required { get; } = "Please enter the street address.";
        public static string RebateCommenceDateRequired { get; } = "Please choose the date the premium reduction is to start.";
        /// <summary>
        /// Tells the member that a birth date must be earlier than today, so a date equal to today
        /// also counts as wrong.
        /// </summary>
        public static string RebateDateOfBirthRequired { get; } = "Please enter a date of birth before today.";
        public static string RebateDeclarationAcceptRequired { get; } = "Please declare that the information is complete and correct.";
        /// <summary>
        /// {0} takes the age limit, so 25 gives "A dependant child must be under 25."; the wording
        /// means a child who has reached that age is too old.
        /// </summary>
        public static string RebateDependantChildTooOld { get; } = "A dependant child must be under {0}.";
        /// <summary>
        /// The "$1,500" is literal text, not a placeholder, so a change to that amount means
        /// editing this string.
        /// </summary>
        public static string RebateFamilyIncomeDisclaimer { get; } = "Family thresholds go up by $1,500 for each dependant child after the first. The rebate shown is for the age of the oldest person covered.";
        public static string RebateGenderRequired { get; } = "Please choose a gender.";
        public static string RebateGivenNameRequired { get; } = "Please enter a first name.";
        /// <summary>
        /// An HTML fragment, like the other Html-suffixed texts, so it only reads correctly where
        /// markup is rendered.
        /// </summary>
        public static string RebateIncomeDetailsHtml { get; } = "<p>Your income for the rebate is your taxable income plus reportable fringe benefits, super contributions and net investment losses. Your tier sets how much rebate reduces your premium.</p>";
        public static string RebateIntroHtml { get; } = "<p>The Australian Government Rebate reduces what you pay for private health insurance. Tell us the Medicare card and income tier of the person claiming it, and who the policy covers, and we'll take the rebate off your premium.</p>";
        public static string RebateMedicareColourRequired { get; } = "Please choose the card's colour.";
        public static string RebateMedicareEligibleRequired { get; } = "Please confirm that everyone covered is eligible for Medicare.";
        public static string RebateMedicareExpired { get; } = "This Medicare card has expired.";
        public static string RebateMedicareExpiryInvalid { get; } = "Please enter the expiry date as MM/YYYY.";
        public static string RebateMedicareNameRequired { get; } = "Please enter the name as it is on the card.";
        /// <summary>
        /// States the 10-digit length to the member; the wording has to stay in step with whatever
        /// length check shows it.
        /// </summary>
        public static string RebateMedicareNumberInvalid { get; } = "Please enter the 10-digit number on the Medicare card.";
        /// <summary>
        /// Gives the allowed reference range as 1 to 9, so a 0 or a two-digit value falls outside
        /// the rule this text describes.
        /// </summary>
        public static string RebateMedicareReferenceInvalid { get; } = "Please enter the reference number (1 to 9) beside the name on the card.";
        public static string RebateOtherPeopleTitle { get; } = "Other people covered by this policy";
        public static string RebatePhoneNumberInvalid { get; } = "Please enter a valid Australian phone number.";
        public static string RebatePolicyDetailsTitle { get; } = "Policy details";
        /// <summary>
        /// Describes a postcode as exactly four digits.
        /// </summary>
        public static string RebatePostcodeInvalid { get; } = "Please enter a 4-digit postcode.";
        public static string RebatePrivacyHtml { get; } = "<p>We collect these details to register you for the rebate and give them to the Australian Government only for that purpose.</p>";
        public static string RebatePrivacyTitle { get; } = "Privacy";
        public static string RebateReviewTitle { get; } = "Review your declaration";
        /// <summary>
        /// The single-person counterpart of RebateFamilyIncomeDisclaimer: it speaks of the member's
        /// own age rather than the oldest person covered.
        /// </summary>
        public static string RebateSingleIncomeDisclaimer { get; } = "The rebate shown is for your age.";
        public static string RebateStateRequired { get; } = "Please choose a state.";
        public static string RebateSubmittedDescription { get; } = "Your premium will be reduced from the date you chose.";
        public static string RebateSubmittedText { get; } = "Thanks, we've registered your rebate.";
        public static string RebateSuburbRequired { get; } = "Please enter the suburb.";
        public static string RebateSummaryHtml { get; } = "<p>Please check your declaration before you submit it.</p>";
        public static string RebateSurnameRequired { get; } = "Please enter a last name.";
        public static string RebateUpdatedText { get; } = "Your rebate details have been updated.";
        /// <summary>
        /// Has the same text as StepYourDetails but is a separate property, so the two can differ
        /// later.
        /// </summary>
        public static string RebateYourDetailsTitle { get; } = "Your details";
    }
}
