namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>One of the fund's help topics: a link (with a summary or not) or a title and HTML text.</summary>
    public class HelpItem
    {
        public string Title { get; set; }

        public string Url { get; set; }

        public string WebSummary { get; set; }

        public string Text { get; set; }
    }
}
