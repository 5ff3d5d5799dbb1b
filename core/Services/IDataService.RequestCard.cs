using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The membership's postal address, where cards are sent.</summary>
        Task<Address> GetCardPostalAddress(CancellationToken cancellationToken);

        /// <summary>Orders a new membership card for each of these people.</summary>
        Task RequestCards(IEnumerable<int> personIds, CancellationToken cancellationToken);
    }
}
