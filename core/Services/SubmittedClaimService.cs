using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>Keeps the claims the member has sent in.</summary>
    public interface ISubmittedClaimService
    {
        /// <summary>The fund's answers to the claims sent in this session, oldest first.</summary>
        IReadOnlyList<ClaimAddPhotoResponse> SubmittedClaims { get; }

        /// <summary>Sends the claim in and keeps the fund's answer.</summary>
        Task<ClaimAddPhotoResponse> Submit(AddClaimModel claim, bool sendEmail, CancellationToken cancellationToken);
    }

    public class SubmittedClaimService : ISubmittedClaimService
    {
        private readonly IDataService _dataService;
        private readonly List<ClaimAddPhotoResponse> _submittedClaims = new List<ClaimAddPhotoResponse>();

        public SubmittedClaimService(IDataService dataService)
        {
            _dataService = dataService;
        }

        public IReadOnlyList<ClaimAddPhotoResponse> SubmittedClaims => _submittedClaims;

        public async Task<ClaimAddPhotoResponse> Submit(AddClaimModel claim, bool sendEmail, CancellationToken cancellationToken)
        {
            var response = await _dataService.AddClaim(claim, sendEmail, cancellationToken);
            _submittedClaims.Add(response);
            return response;
        }
    }
}
