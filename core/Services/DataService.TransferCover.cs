/*
 * Lists the cover types a dependant can transfer to, checks for an existing request and sends a
 * new one, through the signed-in client.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<List<string>> GetTransferCoverTypes(CancellationToken cancellationToken) =>
            Api<ITransferCoverApi>().GetTransferCoverTypes(cancellationToken);

        /// <summary>
        /// Any request the API gives back counts as true; only a null answer gives false.
        /// </summary>
        public async Task<bool> HasTransferRequest(int personId, CancellationToken cancellationToken) =>
            await Api<ITransferCoverApi>().GetTransferRequest(personId, cancellationToken) != null;

        /// <summary>
        /// The person's id is taken from details.Person, so Person must be set; the other fields
        /// are copied into the API's record unchanged.
        /// </summary>
        public Task SubmitTransferRequest(TransferCoverDetails details, CancellationToken cancellationToken) =>
            Api<ITransferCoverApi>().SubmitTransferRequest(details.Person.PersonId,
                new TransferCoverRequest(details.PhoneNumber, details.Email, details.Address, details.CoverType, details.CoverStartDate, details.HasConsent),
                cancellationToken);
    }
}
