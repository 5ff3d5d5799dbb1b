/*
 * Supplies the texts for claiming benefits: validation messages, a terms declaration held as one
 * HTML paragraph, and format strings that each take one value through {0}.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the add claim view models, and the step names the submit document flow shares.</summary>
    public static partial class Resources
    {
        /// <summary>
        /// Takes the policy holder's name as {0} and ends in a markdown-style link, so it reads as
        /// intended only where that form is rendered.
        /// </summary>
        public static string AddClaimNoBenefitAccountNotPolicyHolderMessage { get; } = "Benefits are paid into the membership's benefit account, and only the policy holder, {0}, can set one up. Please ask them to add it, or [contact us](contact).";
        public static string AddClaimNoImagesMessage { get; } = "Please attach at least one receipt.";
        public static string AddClaimTermsText { get; } = "<p>I declare that the services claimed were provided, that the receipts are genuine and have not been claimed before, and that the information I have given is true and correct.</p>";
        public static string AddClaimAcceptTermsMessage { get; } = "Please agree to the terms to submit your claim.";
        /// <summary>
        /// One argument, placed where the claim number reads.
        /// </summary>
        public static string ClaimSubmittedReferenceText { get; } = "Your claim number is {0}.";
        public static string FlowStepStart { get; } = "Start";
        public static string FlowStepReceipts { get; } = "Receipts";
        public static string FlowStepReview { get; } = "Review";
    }
}
