/*
 * Reads the postal address cards go to and asks for new cards, through the signed-in client.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<Address> GetCardPostalAddress(CancellationToken cancellationToken) => Api<IRequestCardApi>().GetCardPostalAddress(cancellationToken);

        /// <summary>
        /// The ids are copied into a list once, so a lazy sequence is enumerated only here; an
        /// empty one is sent as an empty list.
        /// </summary>
        public Task RequestCards(IEnumerable<int> personIds, CancellationToken cancellationToken) =>
            Api<IRequestCardApi>().RequestCards(new CardRequest(personIds.ToList()), cancellationToken);
    }
}
