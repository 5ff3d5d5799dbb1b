using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>Sends in a claim with its receipts; the fund's receipt is emailed when asked for.</summary>
        Task<ClaimAddPhotoResponse> AddClaim(AddClaimModel claim, bool sendEmail, CancellationToken cancellationToken);
    }
}
