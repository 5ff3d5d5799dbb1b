using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>Reading a message: marking it read and fetching its attachments.</summary>
    public class InboxEndpoints : IEndpoints
    {
        public void Map(WebApplication app)
        {
            app.MapPost("/api/inbox/messages/{messageId}/read", (HttpContext context, FundStore store, string messageId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var message = FindMessage(store, session, messageId);
                    if (message is null)
                    {
                        return FundStore.Error("There is no such message.", StatusCodes.Status404NotFound);
                    }
                    message["isRead"] = true;
                    return Results.NoContent();
                }
            }));

            app.MapGet("/api/inbox/messages/{messageId}/attachments/{attachmentId}", (HttpContext context, FundStore store, string messageId, string attachmentId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var attachment = FindMessage(store, session, messageId)?["attachments"]?.AsArray()
                        .FirstOrDefault(a => (string)a["attachmentId"] == attachmentId);
                    if (attachment is null)
                    {
                        return FundStore.Error("There is no such attachment.", StatusCodes.Status404NotFound);
                    }
                    return Results.File(Convert.FromBase64String((string)attachment["contentBase64"]), "application/pdf", (string)attachment["fileName"]);
                }
            }));
        }

        private static JsonNode FindMessage(FundStore store, Session session, string messageId) =>
            (store.Memberships[session.MembershipId]["messages"]?.AsArray() ?? new JsonArray())
                .FirstOrDefault(m => (string)m["messageId"] == messageId);
    }
}
