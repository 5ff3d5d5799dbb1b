using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// Requests to move a dependant to a cover policy of their own, kept in "transferRequests" by
    /// person id, and the kinds of cover they may ask about (the fund's "transferCoverTypes").
    /// </summary>
    public class TransferCoverEndpoints : IEndpoints
    {
        public record TransferRequest(string PhoneNumber, string Email, ContactDetailsEndpoints.AddressRequest Address, string CoverType, DateTime? CoverStartDate, bool HasConsent);

        public void Map(WebApplication app)
        {
            app.MapGet("/api/dependants/transfer/covertypes", (HttpContext context, FundStore store) => context.WithSession(session =>
                Results.Json(store.Fund["transferCoverTypes"]?.DeepClone() ?? new JsonArray(), FundStore.JsonOptions)));

            app.MapGet("/api/dependants/{personId:int}/transfer", (HttpContext context, FundStore store, int personId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return FundStore.JsonOrNull(store.Memberships[session.MembershipId]["transferRequests"]?[personId.ToString()]?.DeepClone());
                }
            }));

            app.MapPost("/api/dependants/{personId:int}/transfer", (HttpContext context, FundStore store, int personId, TransferRequest request) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var person = membership["people"].AsArray().FirstOrDefault(p => (int)p["personId"] == personId);
                    var coverTypes = store.Fund["transferCoverTypes"]?.AsArray().Select(type => (string)type) ?? Enumerable.Empty<string>();
                    var error = person?["isDependant"]?.GetValue<bool>() != true ? "Only a dependant on your membership can transfer to their own cover."
                        : membership["transferRequests"]?[personId.ToString()] != null ? "We already have a request to transfer this person."
                        : !ContactDetailsEndpoints.IsPhone(request.PhoneNumber) ? "The phone number isn't valid."
                        : !string.IsNullOrWhiteSpace(request.Email) && !ContactDetailsEndpoints.IsEmail(request.Email) ? "The email address isn't valid."
                        : ContactDetailsEndpoints.AddressError(request.Address)
                        ?? (!string.IsNullOrWhiteSpace(request.CoverType) && !coverTypes.Contains(request.CoverType) ? "There is no such kind of cover."
                        : request.CoverStartDate is not { } start || start.Date < DateTime.Today || start.Date > DateTime.Today.AddYears(1) ? "Cover can start from today to a year from today."
                        : null);
                    if (error != null)
                    {
                        return FundStore.Error(error);
                    }
                    var stored = JsonNode.Parse(System.Text.Json.JsonSerializer.Serialize(request, FundStore.JsonOptions)).AsObject();
                    stored["personId"] = personId;
                    stored["dateRequested"] = DateTime.Today.ToString("yyyy-MM-dd");
                    (membership["transferRequests"] ??= new JsonObject())[personId.ToString()] = stored;
                    return Results.Created($"/api/dependants/{personId}/transfer", stored);
                }
            }));
        }
    }
}
