/*
 * Help items are read through the client without a member token, so they can be shown before
 * sign-in; feedback goes through the signed-in client.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<List<HelpItem>> GetHelpItems(CancellationToken cancellationToken) => Api<IHelpApi>(false).GetHelpItems(cancellationToken);

        public Task SendFeedback(FeedbackModel feedback, CancellationToken cancellationToken) => Api<IHelpApi>().SendFeedback(feedback, cancellationToken);
    }
}
