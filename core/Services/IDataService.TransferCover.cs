using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The kinds of cover a transferring dependant may ask about.</summary>
        Task<List<string>> GetTransferCoverTypes(CancellationToken cancellationToken);

        /// <summary>Whether a request to transfer the dependant has already been made.</summary>
        Task<bool> HasTransferRequest(int personId, CancellationToken cancellationToken);

        /// <summary>Sends the request to move the dependant to a cover policy of their own.</summary>
        Task SubmitTransferRequest(TransferCoverDetails details, CancellationToken cancellationToken);
    }
}
