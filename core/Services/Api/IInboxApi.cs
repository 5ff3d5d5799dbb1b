using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for reading a message and its attachments.</summary>
    public interface IInboxApi
    {
        [Post("/api/inbox/messages/{messageId}/read")]
        Task MarkMessageRead(string messageId, CancellationToken cancellationToken);

        [Get("/api/inbox/messages/{messageId}/attachments/{attachmentId}")]
        Task<Stream> GetAttachment(string messageId, string attachmentId, CancellationToken cancellationToken);
    }
}
