using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for moving a dependant to a cover policy of their own.</summary>
    public interface ITransferCoverApi
    {
        [Get("/api/dependants/transfer/covertypes")]
        Task<List<string>> GetTransferCoverTypes(CancellationToken cancellationToken);

        /// <summary>The request already made for the dependant, or nothing.</summary>
        [Get("/api/dependants/{personId}/transfer")]
        Task<TransferCoverRequest> GetTransferRequest(int personId, CancellationToken cancellationToken);

        [Post("/api/dependants/{personId}/transfer")]
        Task SubmitTransferRequest(int personId, [Body] TransferCoverRequest request, CancellationToken cancellationToken);
    }

    /// <summary>A transfer request as the member API takes and keeps it.</summary>
    public record TransferCoverRequest(string PhoneNumber, string Email, Address Address, string CoverType, DateTime? CoverStartDate, bool HasConsent);
}
