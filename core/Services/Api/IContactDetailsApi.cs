/*
 * Declares Refit calls that read and update one person's contact details and communication
 * preferences. Each call fills the {personId} segment with its int argument, except UpdateAddress,
 * which takes an address type instead of a person and sends the Address as the body.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for a person's contact details and communication preferences.</summary>
    public interface IContactDetailsApi
    {
        /// <summary>
        /// Returns the details for the person in the path.
        /// </summary>
        [Get("/api/contactdetails/{personId}")]
        Task<MemberContactDetails> GetContactDetails(int personId, CancellationToken cancellationToken);

        /// <summary>
        /// Updates only the phone number; email and address have their own calls.
        /// </summary>
        [Put("/api/contactdetails/{personId}/phone")]
        Task UpdatePhoneNumber(int personId, [Body] MemberPhoneNumber phoneNumber, CancellationToken cancellationToken);

        [Put("/api/contactdetails/{personId}/email")]
        Task UpdateEmailAddress(int personId, [Body] MemberEmailAddress emailAddress, CancellationToken cancellationToken);

        /// <summary>
        /// addressType is an enum written into the path as text, and no personId is sent.
        /// </summary>
        [Put("/api/contactdetails/address/{addressType}")]
        Task UpdateAddress(AddressType addressType, [Body] Address address, CancellationToken cancellationToken);

        [Get("/api/commsprefs/{personId}")]
        Task<CommsPrefs> GetCommsPrefs(int personId, CancellationToken cancellationToken);

        /// <summary>
        /// Takes a CommsPrefs object in the body, the same type GetCommsPrefs returns.
        /// </summary>
        [Put("/api/commsprefs/{personId}")]
        Task UpdateCommsPrefs(int personId, [Body] CommsPrefs commsPrefs, CancellationToken cancellationToken);
    }
}
