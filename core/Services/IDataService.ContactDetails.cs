/*
 * Declares the contact-details calls: a person's phone numbers, email and communication
 * preferences, keyed by personId, and the membership's addresses, keyed only by AddressType.
 */
using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The person's phone numbers and email, and the membership's addresses.</summary>
        Task<MemberContactDetails> GetMemberContactDetails(int personId, CancellationToken cancellationToken);

        /// <summary>
        /// Sends one phone number for the person.
        /// </summary>
        Task UpdatePhoneNumber(int personId, MemberPhoneNumber phoneNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Sends the person's email address.
        /// </summary>
        Task UpdateEmailAddress(int personId, MemberEmailAddress emailAddress, CancellationToken cancellationToken);

        /// <summary>Replaces the membership's home or postal address.</summary>
        Task UpdateAddress(AddressType addressType, Address address, CancellationToken cancellationToken);

        /// <summary>
        /// The person's communication preferences, in the form UpdateCommsPrefs takes back.
        /// </summary>
        Task<CommsPrefs> GetCommsPrefs(int personId, CancellationToken cancellationToken);

        /// <summary>
        /// Sends the person's preferences as a whole CommsPrefs, which is easiest to build from
        /// GetCommsPrefs.
        /// </summary>
        Task UpdateCommsPrefs(int personId, CommsPrefs commsPrefs, CancellationToken cancellationToken);
    }
}
