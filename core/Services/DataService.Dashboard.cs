/*
 * Reads what the dashboard shows, namely the plan, claims, extras limits, inbox messages and the
 * current alert, and ends the session, all through the signed-in client. GetClaims here is also
 * the source that the Claims partial pages on the device.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<Plan> GetPlan(CancellationToken cancellationToken) => Api<IDashboardApi>().GetPlan(cancellationToken);

        public Task<List<Claim>> GetClaims(int? personId, string claimType, DateTime? fromDate, DateTime? toDate, CancellationToken cancellationToken) =>
            Api<IDashboardApi>().GetClaims(personId, claimType, fromDate, toDate, cancellationToken);

        public Task<List<BenefitLimitSpeciality>> GetBenefitLimits(int personId, CancellationToken cancellationToken) =>
            Api<IDashboardApi>().GetBenefitLimits(personId, cancellationToken);

        /// <summary>
        /// Two ways of paging: with isPaging, page is forced to 1 and startIndex with count pick
        /// the window, so startIndex 40 and count 20 send page 1, size 20, start 40; without it,
        /// page 3 and pageSize 20 send page 3, size 20 and no start index.
        /// </summary>
        public async Task<Tuple<List<InboxMessage>, int?>> GetInboxMessages(DateTime? fromDate, DateTime? toDate, string typeCode, string messageId, int page, int pageSize, CancellationToken cancellationToken, bool unreadOnly, int startIndex = 0, int count = 0, bool isPaging = false)
        {
            var result = await Api<IDashboardApi>().GetInboxMessages(fromDate, toDate, typeCode, messageId, isPaging ? 1 : page, isPaging ? count : pageSize, unreadOnly, isPaging ? startIndex : null, cancellationToken);
            // Total is widened to int? to fit the tuple the interface returns; it is always filled
            // from the response here.
            return Tuple.Create(result.Messages, (int?)result.Total);
        }

        public Task<Alert> GetCurrentAlert(CancellationToken cancellationToken) => Api<IDashboardApi>().GetCurrentAlert(cancellationToken);

        public Task DismissAlert(string alertId, CancellationToken cancellationToken) => Api<IDashboardApi>().DismissAlert(alertId, cancellationToken);

        /// <summary>
        /// Goes through the signed-in client, so it has to run while the member's token is still
        /// held in settings.
        /// </summary>
        public Task SignOut(CancellationToken cancellationToken) => Api<IDashboardApi>().SignOut(cancellationToken);
    }
}
