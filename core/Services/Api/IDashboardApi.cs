/*
 * Declares the Refit calls behind the member's main screens: plan, claims, benefit limits, inbox
 * pages, the current alert, alert dismissal and sign-out. The page type for inbox results is
 * declared here as well. Date filters are formatted as yyyy-MM-dd in the query string, so only the
 * calendar day is sent and the time of day is dropped.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for the signed-in member's cover, claims, benefits and messages.</summary>
    public interface IDashboardApi
    {
        [Get("/api/policy/plan")]
        Task<Plan> GetPlan(CancellationToken cancellationToken);

        /// <summary>
        /// personId, claimType and both dates are query parameters; the nullable ones allow a
        /// search without that filter.
        /// </summary>
        [Get("/api/claims")]
        Task<List<Claim>> GetClaims(int? personId, string claimType, [Query(Format = "yyyy-MM-dd")] DateTime? fromDate, [Query(Format = "yyyy-MM-dd")] DateTime? toDate, CancellationToken cancellationToken);

        [Get("/api/benefits")]
        Task<List<BenefitLimitSpeciality>> GetBenefitLimits(int personId, CancellationToken cancellationToken);

        /// <summary>
        /// page, pageSize and skip set which slice is returned; the matching InboxMessagePage.Total
        /// lets a caller work out how many pages exist.
        /// </summary>
        [Get("/api/inbox/messages")]
        Task<InboxMessagePage> GetInboxMessages([Query(Format = "yyyy-MM-dd")] DateTime? fromDate, [Query(Format = "yyyy-MM-dd")] DateTime? toDate, string typeCode, string messageId, int page, int pageSize, bool unreadOnly, int? skip, CancellationToken cancellationToken);

        [Get("/api/alerts/current")]
        Task<Alert> GetCurrentAlert(CancellationToken cancellationToken);

        /// <summary>
        /// alertId fills the path; the call returns no body.
        /// </summary>
        [Post("/api/alerts/{alertId}/dismiss")]
        Task DismissAlert(string alertId, CancellationToken cancellationToken);

        /// <summary>
        /// Sign-out is declared here rather than in IAuthApi.
        /// </summary>
        [Post("/api/auth/signout")]
        Task SignOut(CancellationToken cancellationToken);
    }

    /// <summary>A page of messages and how many match in all.</summary>
    public class InboxMessagePage
    {
        /// <summary>
        /// Starts as an empty list, so when a response has no messages field the list is empty
        /// rather than null.
        /// </summary>
        public List<InboxMessage> Messages { get; set; } = new List<InboxMessage>();

        /// <summary>
        /// With Total 45 and pageSize 20, a caller needs three pages of 20, 20 and 5.
        /// </summary>
        public int Total { get; set; }
    }
}
