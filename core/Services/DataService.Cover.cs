/*
 * Reads the membership's cover, asks for a callback, prices change options and changes cover, all
 * through the signed-in client. GetCoverOffer's answers feed the products a CoverChangeRequest can
 * then be built from.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<CurrentCover> GetCover(CancellationToken cancellationToken) => Api<ICoverApi>().GetCover(cancellationToken);

        /// <summary>
        /// The bare topic string is wrapped in a CoverCallbackRequest body before sending.
        /// </summary>
        public Task RequestCoverCallback(string topic, CancellationToken cancellationToken) =>
            Api<ICoverApi>().RequestCallback(new CoverCallbackRequest(topic), cancellationToken);

        /// <summary>
        /// A null incomeTier is passed on as is, for the API to price without a tier.
        /// </summary>
        public Task<CoverOffer> GetCoverOffer(bool hasHeldHospitalCover, int? incomeTier, CancellationToken cancellationToken) =>
            Api<ICoverApi>().GetCoverOffer(hasHeldHospitalCover, incomeTier, cancellationToken);

        /// <summary>
        /// The plan the API answers with reflects the change, so callers can show it without
        /// calling GetPlan again.
        /// </summary>
        public Task<Plan> ChangeCover(CoverChangeRequest request, CancellationToken cancellationToken) => Api<ICoverApi>().ChangeCover(request, cancellationToken);
    }
}
