using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls about the fund itself, open to anyone.</summary>
    public interface IFundApi
    {
        [Get("/api/fund/contact")]
        Task<FundContactDetails> GetContactDetails(CancellationToken cancellationToken);
    }
}
