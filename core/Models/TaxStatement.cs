namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A person's tax statement for one financial year.</summary>
    public class TaxStatement
    {
        public int PersonId { get; set; }

        /// <summary>The year the financial year ends in: 2025 is 1 July 2024 to 30 June 2025.</summary>
        public int Year { get; set; }

        public string Description { get; set; }

        /// <summary>The statement's PDF as base64 text, once downloaded.</summary>
        public string FileContent { get; set; }
    }
}
