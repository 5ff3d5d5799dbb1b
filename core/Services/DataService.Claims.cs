/*
 * Pages the membership's claims on the device: the whole filtered list is fetched from the API,
 * then cut to the requested window.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public async Task<ClaimsListResponse> GetClaims(ClaimSearchParams search, CancellationToken cancellationToken)
        {
            // Calls the five-argument overload in the Dashboard partial, which fetches every
            // matching claim in one call, however many there are.
            var claims = await GetClaims(search.personId, search.claimTypeCode, search.dateFrom, search.dateTo, cancellationToken);
            // With 45 matching claims, skip 20 and take 10 give claims 21 to 30, and totalCount is
            // 45 only when includeCount is set, else null.
            return new ClaimsListResponse
            {
                items = claims.Skip(search.skip).Take(search.take).ToList(),
                totalCount = search.includeCount ? claims.Count : null,
            };
        }

        public Task<List<ClaimType>> GetClaimTypes(CancellationToken cancellationToken) => Api<IClaimsApi>().GetClaimTypes(cancellationToken);
    }
}
