namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A piece of the fund's text, such as its terms, held as HTML.</summary>
    public class TextContent
    {
        public string Title { get; set; }

        public string Text { get; set; }
    }
}
