using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>The fund's help topics, and the app feedback members send.</summary>
    public class HelpEndpoints : IEndpoints
    {
        public record Feedback(string Type, string Message, string Name);

        public void Map(WebApplication app)
        {
            app.MapGet("/api/fund/help", (FundStore store) =>
            {
                lock (store.Lock)
                {
                    return Results.Json(store.Fund["help"]?.DeepClone() ?? new JsonArray(), FundStore.JsonOptions);
                }
            });

            app.MapPost("/api/feedback", (HttpContext context, FundStore store, Feedback feedback) => context.WithSession(session =>
            {
                if (string.IsNullOrWhiteSpace(feedback?.Message))
                {
                    return FundStore.Error("Please enter your feedback.");
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (membership["feedback"] is not JsonArray sent)
                    {
                        membership["feedback"] = sent = new JsonArray();
                    }
                    sent.Add(new JsonObject
                    {
                        ["type"] = feedback.Type,
                        ["message"] = feedback.Message.Trim(),
                        ["name"] = feedback.Name,
                        ["username"] = session.Username,
                        ["dateCreated"] = DateTime.UtcNow.ToString("o"),
                    });
                }
                return Results.NoContent();
            }));
        }
    }
}
