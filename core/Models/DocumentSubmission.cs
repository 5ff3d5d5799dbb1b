namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A document the member sends the fund, built up over the submit document pages.</summary>
    public class DocumentSubmission
    {
        public DocumentType DocumentType { get; set; }

        public string Reference { get; set; }

        /// <summary>Set when the reference came with the link, so its page is passed over.</summary>
        public bool SkipReference { get; set; }

        public string MembershipIdString { get; set; }

        /// <summary>Where the receipt is emailed.</summary>
        public string EmailAddress { get; set; }

        public List<FileModel> Images { get; set; } = new List<FileModel>();
    }

    /// <summary>A kind of document the fund accepts.</summary>
    public class DocumentType
    {
        public string Name { get; set; }

        /// <summary>A page about this kind of document, if the fund has one.</summary>
        public string Url { get; set; }

        /// <summary>Whether a document of this kind must come with a reference.</summary>
        public bool IsReferenceRequired { get; set; }
    }
}
