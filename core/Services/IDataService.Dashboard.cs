using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The membership's current cover and premium.</summary>
        Task<Plan> GetPlan(CancellationToken cancellationToken);

        /// <summary>The membership's claims, newest first, narrowed by any of the values given.</summary>
        Task<List<Claim>> GetClaims(int? personId, string claimType, DateTime? fromDate, DateTime? toDate, CancellationToken cancellationToken);

        /// <summary>The person's extras limits this year, by speciality.</summary>
        Task<List<BenefitLimitSpeciality>> GetBenefitLimits(int personId, CancellationToken cancellationToken);

        /// <summary>The notice the fund has for the member now, or null.</summary>
        Task<Alert> GetCurrentAlert(CancellationToken cancellationToken);

        Task DismissAlert(string alertId, CancellationToken cancellationToken);

        /// <summary>Ends the session at the member API, so its token is no longer accepted.</summary>
        Task SignOut(CancellationToken cancellationToken);
    }
}
