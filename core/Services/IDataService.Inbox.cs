namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>Records that the member has opened the message.</summary>
        Task MarkInboxMessageRead(string messageId, CancellationToken cancellationToken);

        /// <summary>The attachment's file, as bytes.</summary>
        Task<byte[]> GetInboxMessageAttachment(string messageId, string attachmentId, CancellationToken cancellationToken);
    }
}
