namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The fund's answer to a document sent in.</summary>
    public class DocumentSubmissionResponse
    {
        public string DocumentId { get; set; }
    }
}
