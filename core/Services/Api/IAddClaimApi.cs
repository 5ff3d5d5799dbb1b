using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's call to send in a claim with photos of its receipts.</summary>
    public interface IAddClaimApi
    {
        [Post("/api/claims/submissions")]
        Task<ClaimAddPhotoResponse> AddClaim([Body] ClaimSubmissionRequest request, CancellationToken cancellationToken);
    }

    /// <summary>A file as sent to the member API, its content in base 64.</summary>
    public record UploadedFile(string FileName, bool IsPdf, string ContentBase64);

    public record ClaimSubmissionRequest(int PersonId, bool? IsThirdPartyClaim, string Reference, bool SendEmail, string EmailAddress, List<UploadedFile> Files);
}
