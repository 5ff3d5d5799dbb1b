namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A document the member sends the fund, built up over the submit document pages.</summary>
    public class DocumentSubmission
    {
        public DocumentType DocumentType { get; set; }

        public string Reference { get; set; }

        /// <summary>Set when the reference came with the link, so its page is passed over.</summary>
        public bool SkipReference { get; set; }
    }

    /// <summary>A kind of document the fund accepts.</summary>
    public class DocumentType
    {
        public string Name { get; set; }
    }
}
