/*
 * Declares Refit calls to list the document types a member can choose and to submit a document
 * with its files.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for the documents a member sends the fund.</summary>
    public interface ISubmitDocumentApi
    {
        [Get("/api/documents/types")]
        Task<List<DocumentType>> GetDocumentTypes(CancellationToken cancellationToken);

        /// <summary>
        /// Returns the response from which the confirmation shows a document number.
        /// </summary>
        [Post("/api/documents")]
        Task<DocumentSubmissionResponse> SubmitDocument([Body] DocumentSubmissionRequest request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Reuses UploadedFile from the claim submission, so each file's content travels as base 64
    /// text inside the JSON body.
    /// </summary>
    public record DocumentSubmissionRequest(string DocumentType, string Reference, bool SendEmail, string EmailAddress, List<UploadedFile> Files);
}
