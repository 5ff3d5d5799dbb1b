using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>The signed-in member's plan, claims, benefit limits, messages and notices.</summary>
    public class DashboardEndpoints : IEndpoints
    {
        public void Map(WebApplication app)
        {
            app.MapGet("/api/policy/plan", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return FundStore.JsonOrNull(store.Memberships[session.MembershipId]["plan"]?.DeepClone());
                }
            }));

            app.MapGet("/api/claims", (HttpContext context, FundStore store, int? personId, string claimType, DateTime? fromDate, DateTime? toDate) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var claims = (membership["claims"]?.AsArray() ?? new JsonArray())
                        .Select(claim => claim.AsObject())
                        .Where(claim => personId is null or 0 || (int)claim["personId"] == personId)
                        .Where(claim => string.IsNullOrWhiteSpace(claimType) || string.Equals((string)claim["claimType"], claimType, StringComparison.OrdinalIgnoreCase))
                        .Where(claim => fromDate is null || DateTime.Parse((string)claim["serviceDate"]) >= fromDate.Value.Date)
                        .Where(claim => toDate is null || DateTime.Parse((string)claim["serviceDate"]) <= toDate.Value.Date)
                        .OrderByDescending(claim => DateTime.Parse((string)claim["serviceDate"]))
                        .Select(claim =>
                        {
                            var answer = claim.DeepClone().AsObject();
                            answer["personName"] = FundStore.PersonName(membership, (int)claim["personId"]);
                            return answer;
                        });
                    return Results.Json(new JsonArray(claims.ToArray<JsonNode>()), FundStore.JsonOptions);
                }
            }));

            app.MapGet("/api/benefits", (HttpContext context, FundStore store, int personId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var benefits = store.Memberships[session.MembershipId]["benefits"]?.AsObject();
                    var covered = benefits?["coveredPersonIds"]?.AsArray().Any(id => (int)id == personId) ?? false;
                    if (!covered)
                    {
                        return Results.Json(new JsonArray(), FundStore.JsonOptions);
                    }
                    var used = benefits["used"]?[personId.ToString()]?.AsObject();
                    var specialities = benefits["specialities"].AsArray().Select(speciality =>
                    {
                        var answer = speciality.DeepClone().AsObject();
                        foreach (var limit in answer["limits"].AsArray())
                        {
                            limit["personId"] = personId;
                            limit["usedAmount"] = used?[(string)limit["code"]]?.GetValue<decimal>() ?? 0m;
                        }
                        return (JsonNode)answer;
                    });
                    return Results.Json(new JsonArray(specialities.ToArray()), FundStore.JsonOptions);
                }
            }));

            app.MapGet("/api/inbox/messages", (HttpContext context, FundStore store, string searchText, int? personId, string typeCode, string messageId, int? page, int? pageSize, bool? unreadOnly, DateTime? fromDate, DateTime? toDate, int? skip) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var matches = (membership["messages"]?.AsArray() ?? new JsonArray())
                        .Select(message => message.AsObject())
                        .Where(message => string.IsNullOrWhiteSpace(messageId) || (string)message["messageId"] == messageId)
                        .Where(message => string.IsNullOrWhiteSpace(typeCode) || string.Equals((string)message["typeCode"], typeCode, StringComparison.OrdinalIgnoreCase))
                        .Where(message => personId is null or 0 || (int?)message["personId"] == personId)
                        .Where(message => unreadOnly != true || !(bool)message["isRead"])
                        .Where(message => fromDate is null || DateTime.Parse((string)message["dateCreated"]) >= fromDate.Value.Date)
                        .Where(message => toDate is null || DateTime.Parse((string)message["dateCreated"]) <= toDate.Value.Date)
                        .Where(message => string.IsNullOrWhiteSpace(searchText)
                            || ((string)message["subject"] ?? "").Contains(searchText, StringComparison.OrdinalIgnoreCase)
                            || ((string)message["body"] ?? "").Contains(searchText, StringComparison.OrdinalIgnoreCase))
                        .OrderByDescending(message => DateTime.Parse((string)message["dateCreated"]))
                        .ToList();
                    var size = Math.Max(1, pageSize ?? 10);
                    var messages = matches.Skip(skip ?? (Math.Max(1, page ?? 1) - 1) * size).Take(size).Select(message =>
                    {
                        var answer = message.DeepClone().AsObject();
                        answer["personName"] = message["personId"] is null ? null : FundStore.PersonName(membership, (int)message["personId"]);
                        foreach (var attachment in answer["attachments"]?.AsArray() ?? new JsonArray())
                        {
                            attachment.AsObject().Remove("contentBase64");
                        }
                        return (JsonNode)answer;
                    });
                    return Results.Json(new JsonObject { ["messages"] = new JsonArray(messages.ToArray()), ["total"] = matches.Count }, FundStore.JsonOptions);
                }
            }));

            app.MapGet("/api/alerts/current", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var alert = (store.Memberships[session.MembershipId]["alerts"]?.AsArray() ?? new JsonArray())
                        .FirstOrDefault(a => a["dismissed"]?.GetValue<bool>() != true);
                    return FundStore.JsonOrNull(alert?.DeepClone());
                }
            }));

            app.MapPost("/api/alerts/{alertId}/dismiss", (HttpContext context, FundStore store, string alertId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var alert = (store.Memberships[session.MembershipId]["alerts"]?.AsArray() ?? new JsonArray())
                        .FirstOrDefault(a => (string)a["alertId"] == alertId);
                    if (alert is null)
                    {
                        return FundStore.Error("There is no such notice.", StatusCodes.Status404NotFound);
                    }
                    if (alert["isPersisted"]?.GetValue<bool>() == true)
                    {
                        return FundStore.Error("This notice can't be dismissed.");
                    }
                    alert["dismissed"] = true;
                    return Results.NoContent();
                }
            }));
        }
    }
}
