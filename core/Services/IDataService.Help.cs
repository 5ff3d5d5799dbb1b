using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The fund's help topics, in the order it gives them.</summary>
        Task<List<HelpItem>> GetHelpItems(CancellationToken cancellationToken);

        /// <summary>Sends the signed-in member's app feedback to the fund.</summary>
        Task SendFeedback(FeedbackModel feedback, CancellationToken cancellationToken);
    }
}
