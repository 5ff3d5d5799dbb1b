/*
 * Declares Refit calls to read the postal address cards are sent to and to order cards for chosen
 * people.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls to order membership cards.</summary>
    public interface IRequestCardApi
    {
        /// <summary>
        /// Returns an Address, the same type IContactDetailsApi.UpdateAddress takes.
        /// </summary>
        [Get("/api/cards/postaladdress")]
        Task<Address> GetCardPostalAddress(CancellationToken cancellationToken);

        [Post("/api/cards/requests")]
        Task RequestCards([Body] CardRequest request, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Lists the IDs of the people who need a card.
    /// </summary>
    public record CardRequest(List<int> PersonIds);
}
