using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The membership's rebate as the fund holds it, and who the policy covers.</summary>
        Task<RebateDeclarationDetails> GetRebateDeclarationDetails(CancellationToken cancellationToken);

        /// <summary>Registers the membership for the rebate with this declaration.</summary>
        Task SubmitRebateDeclaration(RebateDeclaration declaration, CancellationToken cancellationToken);

        /// <summary>Changes the Medicare card of a registered rebate.</summary>
        Task UpdateRebateMedicareDetails(RebateMedicareDetails medicareDetails, CancellationToken cancellationToken);

        /// <summary>Changes the income tier of a registered rebate.</summary>
        Task UpdateRebateIncomeTier(int tierId, CancellationToken cancellationToken);
    }
}
