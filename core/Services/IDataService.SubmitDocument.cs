using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The kinds of document the fund accepts.</summary>
        Task<List<DocumentType>> GetDocumentTypes(CancellationToken cancellationToken);

        /// <summary>Sends the fund a document with its files; the receipt is emailed when asked for.</summary>
        Task<DocumentSubmissionResponse> SubmitDocument(DocumentSubmission submission, bool sendEmail, CancellationToken cancellationToken);
    }
}
