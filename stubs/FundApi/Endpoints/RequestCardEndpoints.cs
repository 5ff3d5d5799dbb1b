using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>Membership card orders, posted to the membership's postal address.</summary>
    public class RequestCardEndpoints : IEndpoints
    {
        public record CardRequest(List<int> PersonIds);

        public void Map(WebApplication app)
        {
            app.MapGet("/api/cards/postaladdress", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return FundStore.JsonOrNull(store.Memberships[session.MembershipId]["postalAddress"]?.DeepClone());
                }
            }));

            app.MapPost("/api/cards/requests", (HttpContext context, CardRequest request, FundStore store) => context.WithSession(session =>
            {
                if (request.PersonIds is null || request.PersonIds.Count == 0)
                {
                    return FundStore.Error("Please choose at least one person.");
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (request.PersonIds.Any(id => FundStore.PersonName(membership, id) is null))
                    {
                        return FundStore.Error("Cards can only be ordered for people on the membership.");
                    }
                    var requests = AddClaimEndpoints.ArrayOf(membership, "cardRequests");
                    var requestId = $"R{1001 + requests.Count}";
                    requests.Add(new JsonObject
                    {
                        ["requestId"] = requestId,
                        ["personIds"] = new JsonArray(request.PersonIds.Distinct().Select(id => (JsonNode)id).ToArray()),
                        ["dateRequested"] = DateTime.Today.ToString("yyyy-MM-dd"),
                        ["postalAddress"] = membership["postalAddress"]?.DeepClone(),
                    });
                    return Results.Json(new { requestId }, FundStore.JsonOptions);
                }
            }));
        }
    }
}
