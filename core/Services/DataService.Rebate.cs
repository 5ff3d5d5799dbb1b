/*
 * Reads and updates the member's government rebate details, namely the declaration, Medicare
 * details and income tier, through the signed-in client.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<RebateDeclarationDetails> GetRebateDeclarationDetails(CancellationToken cancellationToken) => Api<IRebateApi>().GetDetails(cancellationToken);

        public Task SubmitRebateDeclaration(RebateDeclaration declaration, CancellationToken cancellationToken) => Api<IRebateApi>().SubmitDeclaration(declaration, cancellationToken);

        public Task UpdateRebateMedicareDetails(RebateMedicareDetails medicareDetails, CancellationToken cancellationToken) =>
            Api<IRebateApi>().UpdateMedicareDetails(medicareDetails, cancellationToken);

        /// <summary>
        /// The bare tier id is wrapped in a RebateIncomeTierRequest body before sending.
        /// </summary>
        public Task UpdateRebateIncomeTier(int tierId, CancellationToken cancellationToken) => Api<IRebateApi>().UpdateIncomeTier(new RebateIncomeTierRequest(tierId), cancellationToken);
    }
}
