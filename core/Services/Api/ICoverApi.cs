/*
 * Declares Refit calls to read the current cover, ask for a callback, fetch the products on offer
 * and change cover.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls about the membership's cover and changing it.</summary>
    public interface ICoverApi
    {
        [Get("/api/policy/cover")]
        Task<CurrentCover> GetCover(CancellationToken cancellationToken);

        [Post("/api/policy/cover/callbacks")]
        Task RequestCallback([Body] CoverCallbackRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// hasHeldHospitalCover and incomeTier have no path segments, so both are sent as query
        /// parameters.
        /// </summary>
        [Get("/api/cover/products")]
        Task<CoverOffer> GetCoverOffer(bool hasHeldHospitalCover, int? incomeTier, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a Plan, the same type as IDashboardApi.GetPlan.
        /// </summary>
        [Post("/api/policy/cover")]
        Task<Plan> ChangeCover([Body] CoverChangeRequest request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Topic is free text.
    /// </summary>
    public record CoverCallbackRequest(string Topic);
}
