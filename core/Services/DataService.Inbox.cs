/*
 * Marks inbox messages read and downloads their attachments through the signed-in client.
 */
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task MarkInboxMessageRead(string messageId, CancellationToken cancellationToken) =>
            Api<IInboxApi>().MarkMessageRead(messageId, cancellationToken);

        /// <summary>
        /// The whole attachment is copied into memory and returned as bytes; the response content
        /// is disposed once copied, so callers never hold the stream.
        /// </summary>
        public async Task<byte[]> GetInboxMessageAttachment(string messageId, string attachmentId, CancellationToken cancellationToken)
        {
            using var content = await Api<IInboxApi>().GetAttachment(messageId, attachmentId, cancellationToken);
            using var bytes = new MemoryStream();
            await content.CopyToAsync(bytes, cancellationToken);
            return bytes.ToArray();
        }
    }
}
