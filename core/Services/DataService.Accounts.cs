/*
 * Passes the membership's bank-account and premium calls to the member API's accounts interface
 * through the signed-in client. Most methods forward their arguments unchanged; the premium amount
 * is unwrapped from its response, and the due date is cut to a day.
 */
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<ContributionAccount> GetContributionAccount(CancellationToken cancellationToken) => Api<IAccountsApi>().GetContributionAccount(cancellationToken);

        public Task UpdateContributionAccount(ContributionAccount account, CancellationToken cancellationToken) => Api<IAccountsApi>().UpdateContributionAccount(account, cancellationToken);

        public Task<BenefitAccount> GetBenefitAccount(CancellationToken cancellationToken) => Api<IAccountsApi>().GetBenefitAccount(cancellationToken);

        public Task UpdateBenefitAccount(BenefitAccount account, CancellationToken cancellationToken) => Api<IAccountsApi>().UpdateBenefitAccount(account, cancellationToken);

        public Task<BsbBranch> GetBsbBranch(string bsb, CancellationToken cancellationToken) => Api<IAccountsApi>().GetBsbBranch(bsb, cancellationToken);

        /// <summary>
        /// Callers get only the decimal from the API's amount response, which is awaited here so
        /// its Amount can be read; a null response would throw a NullReferenceException at this
        /// point.
        /// </summary>
        public async Task<decimal> GetContributionAmount(string frequency, CancellationToken cancellationToken) =>
            (await Api<IAccountsApi>().GetContributionAmount(frequency, cancellationToken)).Amount;

        /// <summary>
        /// Only the calendar day is sent: .Date zeroes the time, so 14:30 on 3 June goes as
        /// midnight on 3 June.
        /// </summary>
        public Task UpdateContributionFrequency(string frequency, DateTime nextDueDate, CancellationToken cancellationToken) =>
            Api<IAccountsApi>().UpdateContributionFrequency(new ContributionFrequencyRequest(frequency, nextDueDate.Date), cancellationToken);
    }
}
