using Fusion.MobileHealthFund.Core.Models.PaymentDetail;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The account premiums are paid from, or null.</summary>
        Task<ContributionAccount> GetContributionAccount(CancellationToken cancellationToken);

        Task UpdateContributionAccount(ContributionAccount account, CancellationToken cancellationToken);

        /// <summary>The account claim benefits are paid into, or null when none is set up.</summary>
        Task<BenefitAccount> GetBenefitAccount(CancellationToken cancellationToken);

        Task UpdateBenefitAccount(BenefitAccount account, CancellationToken cancellationToken);

        /// <summary>The bank branch of a BSB; fails when the BSB is unknown.</summary>
        Task<BsbBranch> GetBsbBranch(string bsb, CancellationToken cancellationToken);

        /// <summary>What each premium would be if paid at this frequency.</summary>
        Task<decimal> GetContributionAmount(string frequency, CancellationToken cancellationToken);

        /// <summary>Changes how often premiums are paid, the first at the new frequency due on the given day.</summary>
        Task UpdateContributionFrequency(string frequency, DateTime nextDueDate, CancellationToken cancellationToken);
    }
}
