/*
 * Declares Refit calls for the membership's contribution and benefit accounts, the BSB lookup and
 * premium frequency, plus two request and response records. Refit builds the HTTP client from the
 * attributes: {name} segments take the parameter of that name, [Body] parameters are serialized as
 * the request body, and any other non-token parameter is sent in the query string.
 */
using Fusion.MobileHealthFund.Core.Models.PaymentDetail;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for the accounts premiums are paid from and benefits paid into, and how often premiums are paid.</summary>
    public interface IAccountsApi
    {
        /// <summary>
        /// Returns the account premiums are drawn from; UpdateContributionAccount sends back the
        /// same type with PUT to the same path.
        /// </summary>
        [Get("/api/membership/contributionaccount")]
        Task<ContributionAccount> GetContributionAccount(CancellationToken cancellationToken);

        [Put("/api/membership/contributionaccount")]
        Task UpdateContributionAccount([Body] ContributionAccount account, CancellationToken cancellationToken);

        [Get("/api/membership/benefitaccount")]
        Task<BenefitAccount> GetBenefitAccount(CancellationToken cancellationToken);

        [Put("/api/membership/benefitaccount")]
        Task UpdateBenefitAccount([Body] BenefitAccount account, CancellationToken cancellationToken);

        /// <summary>
        /// bsb fills the {bsb} segment and is URL-encoded, so "123456" requests /api/bsb/123456.
        /// </summary>
        [Get("/api/bsb/{bsb}")]
        Task<BsbBranch> GetBsbBranch(string bsb, CancellationToken cancellationToken);

        /// <summary>
        /// frequency has no path segment and no [Body], so Refit sends it as a query parameter, for
        /// example ?frequency=Monthly.
        /// </summary>
        [Get("/api/policy/contributionamount")]
        Task<ContributionAmount> GetContributionAmount(string frequency, CancellationToken cancellationToken);

        /// <summary>
        /// Sends the new frequency together with the next due date in one body.
        /// </summary>
        [Put("/api/policy/contributionfrequency")]
        Task UpdateContributionFrequency([Body] ContributionFrequencyRequest request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// The premium for the frequency asked about in GetContributionAmount.
    /// </summary>
    public record ContributionAmount(decimal Amount);

    /// <summary>
    /// Pairs the frequency text with the DateTime of the next payment.
    /// </summary>
    public record ContributionFrequencyRequest(string Frequency, DateTime NextDueDate);
}
