/*
 * Adds the wording of the flow that moves a dependant to a cover of their own to the shared
 * Resources class. Several texts take the dependant's name or a date through a {0} placeholder,
 * and two wrap that name in Markdown bold markers.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the dependant transfer cover view models.</summary>
    public static partial class Resources
    {
        /// <summary>
        /// The double asterisks around {0} are Markdown bold markers; they appear as literal
        /// asterisks wherever the text is not rendered as Markdown.
        /// </summary>
        public static string TransferCoverQuestion { get; } = "Would **{0}** like to transfer to a cover policy of their own?";
        public static string TransferCoverQuestionDetails { get; } = "{0} will soon no longer be covered as a dependant on your membership. They can take out their own policy, or their cover can end.";
        /// <summary>
        /// Also expects the dependant's name as {0} and marks it bold in the same way as
        /// TransferCoverQuestion.
        /// </summary>
        public static string TransferCoverAlreadyRequested { get; } = "We already have a request to transfer **{0}** to their own cover. We'll be in touch with them soon.";
        public static string TransferCoverNoDependant { get; } = "There's no dependant on your membership who can transfer to their own cover.";
        /// <summary>
        /// {0} takes the latest allowed start date, so the range runs from today up to and
        /// including that date as the wording states it.
        /// </summary>
        public static string TransferCoverStartDateRange { get; } = "Please choose a start date from today to {0}.";
        public static string TransferCoverConsentRequired { get; } = "Please give your consent so we can contact them.";
        public static string TransferCoverStepDetails { get; } = "Their details";
        public static string TransferCoverStepCover { get; } = "Their cover";
        /// <summary>
        /// Same text as FeedbackStepReview, kept as its own property.
        /// </summary>
        public static string TransferCoverStepReview { get; } = "Review";
    }
}
