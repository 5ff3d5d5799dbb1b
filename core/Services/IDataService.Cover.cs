using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The membership's hospital and extras cover now.</summary>
        Task<CurrentCover> GetCover(CancellationToken cancellationToken);

        /// <summary>Asks the fund to call the member about their cover: "hospital", "extras", "review" or a clinical category's code.</summary>
        Task RequestCoverCallback(string topic, CancellationToken cancellationToken);

        /// <summary>The products the member may change to, priced for their answers about hospital cover and income.</summary>
        Task<CoverOffer> GetCoverOffer(bool hasHeldHospitalCover, int? incomeTier, CancellationToken cancellationToken);

        /// <summary>Changes the membership's cover, answering the plan it now has.</summary>
        Task<Plan> ChangeCover(CoverChangeRequest request, CancellationToken cancellationToken);
    }
}
