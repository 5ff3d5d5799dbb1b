using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for the fund's help topics and the member's app feedback.</summary>
    public interface IHelpApi
    {
        [Get("/api/fund/help")]
        Task<List<HelpItem>> GetHelpItems(CancellationToken cancellationToken);

        [Post("/api/feedback")]
        Task SendFeedback([Body] FeedbackModel feedback, CancellationToken cancellationToken);
    }
}
