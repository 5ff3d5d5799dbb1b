/*
 * Keeps fixed English texts as get-only static properties, each set once when Resources is first
 * used. All its partial parts merge into one class, so each property name must be unique across
 * every one of these files.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the contribution and benefit account view models and their bank account form.</summary>
    public static partial class Resources
    {
        /// <summary>
        /// The limits these messages name (32 letters, 6 digits, 5 to 9 digits) are literal text
        /// rather than placeholders, so changing a check means changing its message by hand too.
        /// </summary>
        public static string DDAccountNameInvalid { get; } = "Please enter the account name, up to 32 letters.";
        public static string DDAccountBsbInvalid { get; } = "Please enter a 6-digit BSB.";
        public static string DDAccountNumberInvalid { get; } = "Please enter an account number of 5 to 9 digits.";
        public static string CreditCardHolderNameRequired { get; } = "Please enter the name on the card.";
        public static string CreditCardNumberInvalid { get; } = "Please enter a valid card number.";
        public static string CreditCardExpiryDateInvalid { get; } = "Please enter an expiry date (MM/YY) that hasn't passed.";
        public static string ContributionAccountNotEditableTitle { get; } = "Contact us to change how you pay";
        public static string ContributionAccountNotEditableMessage { get; } = "Premiums paid by payroll deduction or invoice can't be changed online. Please contact us.";
        /// <summary>
        /// Six labels, one for each of the six codes Plan.ContributionFrequency lists: W, F, M, Q,
        /// H and Y, in that order.
        /// </summary>
        public static string FrequencyWeekly { get; } = "Weekly";
        public static string FrequencyFortnightly { get; } = "Fortnightly";
        public static string FrequencyMonthly { get; } = "Monthly";
        public static string FrequencyQuarterly { get; } = "Quarterly";
        public static string FrequencyHalfYearly { get; } = "Half-yearly";
        public static string FrequencyYearly { get; } = "Yearly";
    }
}
