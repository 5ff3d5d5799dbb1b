/*
 * Reads and updates a person's phone numbers, email and communication preferences, and the
 * membership's addresses, all through the signed-in client. Phone, email and preferences are
 * chosen by personId; addresses by AddressType alone.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        /// <summary>
        /// Reads the member's own details; the fund's contact details come from GetContactDetails
        /// in the main DataService file, which needs no sign-in.
        /// </summary>
        public Task<MemberContactDetails> GetMemberContactDetails(int personId, CancellationToken cancellationToken) =>
            Api<IContactDetailsApi>().GetContactDetails(personId, cancellationToken);

        public Task UpdatePhoneNumber(int personId, MemberPhoneNumber phoneNumber, CancellationToken cancellationToken) =>
            Api<IContactDetailsApi>().UpdatePhoneNumber(personId, phoneNumber, cancellationToken);

        public Task UpdateEmailAddress(int personId, MemberEmailAddress emailAddress, CancellationToken cancellationToken) =>
            Api<IContactDetailsApi>().UpdateEmailAddress(personId, emailAddress, cancellationToken);

        /// <summary>
        /// No person id is sent, so the change applies to the membership's address of that type
        /// rather than to one person.
        /// </summary>
        public Task UpdateAddress(AddressType addressType, Address address, CancellationToken cancellationToken) =>
            Api<IContactDetailsApi>().UpdateAddress(addressType, address, cancellationToken);

        /// <summary>
        /// Preferences read here can be changed and sent back through UpdateCommsPrefs for the same
        /// personId.
        /// </summary>
        public Task<CommsPrefs> GetCommsPrefs(int personId, CancellationToken cancellationToken) =>
            Api<IContactDetailsApi>().GetCommsPrefs(personId, cancellationToken);

        public Task UpdateCommsPrefs(int personId, CommsPrefs commsPrefs, CancellationToken cancellationToken) =>
            Api<IContactDetailsApi>().UpdateCommsPrefs(personId, commsPrefs, cancellationToken);
    }
}
