using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for searching the membership's claims.</summary>
    public interface IClaimsApi
    {
        [Get("/api/claims/types")]
        Task<List<ClaimType>> GetClaimTypes(CancellationToken cancellationToken);
    }
}
