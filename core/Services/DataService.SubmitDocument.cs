/*
 * Lists document types and sends a document with its images through the signed-in client, packing
 * the files as AddClaim does.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<List<DocumentType>> GetDocumentTypes(CancellationToken cancellationToken) => Api<ISubmitDocumentApi>().GetDocumentTypes(cancellationToken);

        public async Task<DocumentSubmissionResponse> SubmitDocument(DocumentSubmission submission, bool sendEmail, CancellationToken cancellationToken)
        {
            // Sends a null type name when no DocumentType is chosen; Uploads, in the AddClaim
            // partial, reads each file's stream once and keeps the bytes for a resend.
            var request = new DocumentSubmissionRequest(submission.DocumentType?.Name, submission.Reference, sendEmail, submission.EmailAddress, await Uploads(submission.Images));
            return await Api<ISubmitDocumentApi>().SubmitDocument(request, cancellationToken);
        }
    }
}
