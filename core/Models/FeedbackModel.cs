namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>What a member's app feedback is about.</summary>
    public enum FeedbackType
    {
        None,
        Suggestion,
        BugReport,
        General,
    }

    /// <summary>A member's app feedback, built up over the feedback pages.</summary>
    public class FeedbackModel
    {
        public FeedbackType Type { get; set; }

        public string Message { get; set; }

        /// <summary>The name the feedback is sent under.</summary>
        public string Name { get; set; }
    }
}
