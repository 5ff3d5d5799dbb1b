/*
 * Adds five fixed texts for the tax statement and feedback screens to the shared static Resources
 * class. Each is a get-only property set when the class is initialised, so callers can read it but
 * never replace it.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the tax statement, feedback and help pages' view models.</summary>
    public static partial class Resources
    {
        public static string FeedbackMessageRequired { get; } = "Please enter your feedback.";
        /// <summary>
        /// Has the same wording as TransferCoverStepReview but is a separate property, so either
        /// can change without touching the other.
        /// </summary>
        public static string FeedbackStepReview { get; } = "Review";
        public static string TaxStatementsInformationMessage { get; } = "We send the private health insurance details of your statement to the Australian Taxation Office, so they usually appear in your tax return already. Download a statement if you need a copy.";
        public static string TaxStatementsInformationTitle { get; } = "About your tax statements";
        public static string TaxStatementsSubtitle { get; } = "Statements by financial year";
    }
}
