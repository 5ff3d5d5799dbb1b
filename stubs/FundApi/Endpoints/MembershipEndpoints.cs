using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>The signed-in member's membership and the people on it, and the device they use.</summary>
    public class MembershipEndpoints : IEndpoints
    {
        public record DeviceDetails(string Model, string Manufacturer, string Platform, string Version);

        /// <summary>The fields of a seeded membership that GET /api/membership answers.</summary>
        private static readonly string[] MembershipFields = { "membershipId", "isSuspended", "people" };

        public void Map(WebApplication app)
        {
            app.MapGet("/api/membership", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                var membership = store.Memberships[session.MembershipId];
                var answer = new JsonObject();
                lock (store.Lock)
                {
                    foreach (var field in MembershipFields)
                    {
                        answer[field] = membership[field]?.DeepClone();
                    }
                }
                return Results.Json(answer, FundStore.JsonOptions);
            }));

            app.MapPut("/api/devices", (HttpContext context, DeviceDetails details, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    store.Memberships[session.MembershipId]["device"] = JsonValue.Create($"{details.Model} {details.Platform} {details.Version}".Trim());
                }
                return Results.NoContent();
            }));
        }
    }
}
