using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>
    /// Every call the app makes to the fund's member API. Failed calls throw Refit's ApiException,
    /// whose content holds the API's message.
    /// </summary>
    public partial interface IDataService
    {
        /// <summary>Checks the username and password; the sign-in then waits for its one-time code.</summary>
        Task<SignInResponse> SignIn(string username, string password, CancellationToken cancellationToken);

        /// <summary>Has the member API send a one-time code by the chosen phone or email.</summary>
        Task SendMfaCode(string mfaToken, MfaAuthenticator authenticator, CancellationToken cancellationToken);

        /// <summary>Checks the one-time code and keeps the session it starts.</summary>
        Task VerifyMfaCode(string mfaToken, string code, CancellationToken cancellationToken);

        /// <summary>Exchanges a code from the sign-in page for a session, and keeps it.</summary>
        Task SignInWithOAuthCode(string code, CancellationToken cancellationToken);

        Task<Membership> GetMembership(CancellationToken cancellationToken);

        /// <summary>How to reach the fund; asked before or after sign-in.</summary>
        Task<FundContactDetails> GetContactDetails(CancellationToken cancellationToken);

        /// <summary>Tells the member API which device the member signed in on.</summary>
        Task UpdateDeviceDetails(CancellationToken cancellationToken);

        /// <summary>
        /// A page of the member's messages, filtered by any of the values given, and the number of
        /// messages that match. With isPaging, the count messages from startIndex instead.
        /// </summary>
        Task<Tuple<List<InboxMessage>, int?>> GetInboxMessages(DateTime? fromDate, DateTime? toDate, string typeCode, string messageId, int page, int pageSize, CancellationToken cancellationToken, bool unreadOnly, int startIndex = 0, int count = 0, bool isPaging = false);
    }
}
