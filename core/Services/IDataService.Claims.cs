using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The window of the membership's claims, newest first, that the search asks for.</summary>
        Task<ClaimsListResponse> GetClaims(ClaimSearchParams search, CancellationToken cancellationToken);

        /// <summary>The kinds of claim a member can search by.</summary>
        Task<List<ClaimType>> GetClaimTypes(CancellationToken cancellationToken);
    }
}
