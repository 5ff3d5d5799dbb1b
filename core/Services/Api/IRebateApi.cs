/*
 * Declares Refit calls to read the rebate details and to submit a full declaration. Two narrower
 * PUTs update only the Medicare card details or only the income tier.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls about the membership's Australian Government Rebate.</summary>
    public interface IRebateApi
    {
        [Get("/api/rebate")]
        Task<RebateDeclarationDetails> GetDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST sends the whole declaration, whereas the two PUTs below change one part each.
        /// </summary>
        [Post("/api/rebate/declaration")]
        Task SubmitDeclaration([Body] RebateDeclaration declaration, CancellationToken cancellationToken);

        [Put("/api/rebate/medicare")]
        Task UpdateMedicareDetails([Body] RebateMedicareDetails medicareDetails, CancellationToken cancellationToken);

        /// <summary>
        /// Sends only the tier ID, wrapped in RebateIncomeTierRequest.
        /// </summary>
        [Put("/api/rebate/income")]
        Task UpdateIncomeTier([Body] RebateIncomeTierRequest request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Wraps the tier ID so it is sent as a JSON object.
    /// </summary>
    public record RebateIncomeTierRequest(int TierId);
}
