/*
 * Holds the app-wide texts: menu labels, sign-in and code prompts, connection and session errors,
 * extras cover notices and the terms and conditions. All are get-only properties on the same
 * partial Resources class as the screen-specific files, so a name used here cannot be reused in
 * any other part. Format strings among them need their arguments in placeholder order, and the
 * terms text is HTML.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts that only the view models show.</summary>
    public static partial class Resources
    {
        /// <summary>
        /// Same text as MenuBenefitLimits; they are separate properties so a page title and its
        /// menu entry can be worded differently.
        /// </summary>
        public static string BenefitLimits { get; } = "Benefit limits";
        public static string CodeRequired { get; } = "Please enter the code we sent you.";
        /// <summary>
        /// {0} takes the dependant's name and appears mid-sentence, so "Sam" gives "Sam may soon no
        /// longer be covered…".
        /// </summary>
        public static string DependantReachingAgeLimitMessage { get; } = "{0} may soon no longer be covered as a dependant on your membership. Review their cover to keep them covered.";
        public static string DependantReachingAgeLimitTitle { get; } = "A dependant is reaching the age limit";
        public static string Dismiss { get; } = "Dismiss";
        public static string ExploreExtrasCover { get; } = "Explore extras cover";
        public static string FindOutMore { get; } = "Find out more";
        public static string GenericErrorMessage { get; } = "Something went wrong. Please try again.";
        public static string MemberNotCoveredForExtrasText { get; } = "This person isn't covered for extras on your membership.";
        public static string MemberNotCoveredForExtrasTitle { get; } = "No extras limits";
        public static string MembershipIdRequired { get; } = "Please enter your membership ID.";
        public static string MenuBenefitLimits { get; } = "Benefit limits";
        public static string MenuClaimsHistory { get; } = "Claims history";
        public static string MenuCommunicationPreferences { get; } = "Communication preferences";
        public static string MenuHelp { get; } = "Help and contact";
        public static string MenuHelpAndFaqs { get; } = "Help and FAQs";
        /// <summary>
        /// Shown instead of opening a menu item while the membership is suspended.
        /// </summary>
        public static string MenuItemUnavailableWhileSuspended { get; } = "This isn't available while your membership is suspended. Please contact us.";
        public static string MenuMembership { get; } = "Membership";
        public static string MenuPeopleCovered { get; } = "People covered";
        public static string MenuPolicyDetails { get; } = "Policy details";
        public static string MenuRebateDeclaration { get; } = "Government rebate";
        public static string MenuRequestCard { get; } = "Request a membership card";
        public static string MenuSubmitClaim { get; } = "Submit a claim";
        public static string MenuSubmitDocuments { get; } = "Submit documents";
        public static string MenuTaxStatements { get; } = "Tax statements";
        public static string MenuWhatsCovered { get; } = "What's covered";
        /// <summary>
        /// The fund's display name is written into the text, not passed as a placeholder.
        /// </summary>
        public static string NoConnectionMessage { get; } = "We couldn't reach Health Fund. Check your connection and try again.";
        public static string NoExtrasCoverText { get; } = "Extras cover helps with dental, optical, physio and more. Find the extras cover that suits you.";
        public static string NoExtrasCoverTitle { get; } = "You don't have extras cover";
        public static string PasswordRequired { get; } = "Please enter your password.";
        public static string RecentClaims { get; } = "Recent claims";
        /// <summary>
        /// Starts in lower case and takes two arguments, used then limit, so "$150" and "$500" give
        /// "remaining ($150 used of $500)".
        /// </summary>
        public static string RemainingOfLimit { get; } = "remaining ({0} used of {1})";
        /// <summary>
        /// {0} takes the seconds left, so 30 gives "You can ask for a new code in 30 seconds."; the
        /// wording is fixed in the plural, even for 1.
        /// </summary>
        public static string ResendCodeInSeconds { get; } = "You can ask for a new code in {0} seconds.";
        public static string SessionExpired { get; } = "Your session has expired. Please sign in again.";
        /// <summary>
        /// Holds three HTML paragraphs even though its name has no Html suffix, so it still needs a
        /// view that renders markup.
        /// </summary>
        public static string TermsAndConditionsText { get; } = "<p>These terms and conditions apply to your use of the Health Fund member app.</p><p>You must keep your membership ID and password private. Information in the app about your cover and benefits is a guide only; your policy documents set out your cover.</p><p>We collect and handle your personal information in line with our privacy policy.</p>";
        /// <summary>
        /// {0} takes the email address the code went to; WeSentYourCodeBySms is the matching text
        /// for a phone number.
        /// </summary>
        public static string WeSentYourCodeByEmail { get; } = "We sent a code to your email address {0}.";
        public static string WeSentYourCodeBySms { get; } = "We sent a code by SMS to {0}.";
        /// <summary>
        /// Prompt shown before a code is sent.
        /// </summary>
        public static string YouCanReceiveMfaCodeDescription { get; } = "Choose where we should send your one-time security code.";
        public static string YourPolicy { get; } = "Your policy";
    }
}
