using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace FundApi
{
    /// <summary>
    /// The membership's Australian Government Rebate: what the fund holds (membership["rebate"],
    /// seeded from Data/rebate.json), a new declaration, and a registered member's changes of card
    /// or income tier. Only memberships the fund lets update online may send them.
    /// </summary>
    public class RebateEndpoints : IEndpoints
    {
        private static readonly string[] Genders = { "Unknown", "Male", "Female" };

        public void Map(WebApplication app)
        {
            app.MapGet("/api/rebate", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var rebate = Rebate(membership);
                    var people = membership["people"].AsArray().Select(p => p.AsObject()).ToList();
                    var holder = people.First(p => p["isPolicyHolder"]?.GetValue<bool>() == true);
                    var answer = new JsonObject
                    {
                        ["fundName"] = store.Fund["name"]?.DeepClone(),
                        ["membershipId"] = session.MembershipId,
                        ["isRegistered"] = rebate["tierId"] != null,
                        ["canUpdateOnline"] = rebate["canUpdateOnline"]?.GetValue<bool>() ?? false,
                        ["policyHolder"] = rebate["policyHolder"]?.DeepClone() ?? Person(holder),
                        ["phoneNumber"] = rebate["phoneNumber"]?.DeepClone() ?? new JsonObject { ["number"] = holder["mobileNumber"]?.DeepClone() },
                        // Who the policy covers is the fund's record, whatever a declaration said.
                        ["otherPeople"] = new JsonArray(people.Where(p => p != holder).Select(p => (JsonNode)Person(p)).ToArray()),
                    };
                    foreach (var field in new[] { "tierId", "datePremiumReductionToCommence", "homeAddress", "postalAddress", "medicareDetails" })
                    {
                        answer[field] = rebate[field]?.DeepClone();
                    }
                    return Results.Json(answer, FundStore.JsonOptions);
                }
            }));

            app.MapPost("/api/rebate/declaration", (HttpContext context, JsonObject declaration, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var rebate = Rebate(store.Memberships[session.MembershipId]);
                    var problem = CanUpdate(rebate, false) ?? MedicareProblem(declaration["medicareDetails"]) ?? TierProblem(declaration["tierId"]);
                    if (problem == null && (string.IsNullOrWhiteSpace((string)declaration["policyHolder"]?["surname"]) || declaration["policyHolder"]?["dateOfBirth"] == null
                        || string.IsNullOrWhiteSpace((string)declaration["homeAddress"]?["line1"]) || declaration["datePremiumReductionToCommence"] == null))
                    {
                        problem = "The declaration is missing the policy holder's details, address or start date.";
                    }
                    if (problem != null)
                    {
                        return FundStore.Error(problem);
                    }
                    foreach (var field in new[] { "tierId", "datePremiumReductionToCommence", "policyHolder", "phoneNumber", "homeAddress", "postalAddress", "medicareDetails", "otherPeople" })
                    {
                        rebate[field] = declaration[field]?.DeepClone();
                    }
                    var record = declaration.DeepClone().AsObject();
                    record["declaredOn"] = DateTime.Today.ToString("yyyy-MM-dd");
                    rebate["declarations"] ??= new JsonArray();
                    rebate["declarations"].AsArray().Add(record);
                    return Results.NoContent();
                }
            }));

            app.MapPut("/api/rebate/medicare", (HttpContext context, JsonObject medicareDetails, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var rebate = Rebate(store.Memberships[session.MembershipId]);
                    var problem = CanUpdate(rebate, true) ?? MedicareProblem(medicareDetails);
                    if (problem != null)
                    {
                        return FundStore.Error(problem);
                    }
                    // The name on a registered rebate changes only by contacting the fund.
                    var card = medicareDetails.DeepClone().AsObject();
                    card["name"] = rebate["medicareDetails"]?["name"]?.DeepClone();
                    rebate["medicareDetails"] = card;
                    return Results.NoContent();
                }
            }));

            app.MapPut("/api/rebate/income", (HttpContext context, JsonObject request, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var rebate = Rebate(store.Memberships[session.MembershipId]);
                    var problem = CanUpdate(rebate, true) ?? TierProblem(request["tierId"]);
                    if (problem != null)
                    {
                        return FundStore.Error(problem);
                    }
                    rebate["tierId"] = request["tierId"].DeepClone();
                    return Results.NoContent();
                }
            }));
        }

        private static JsonObject Rebate(JsonObject membership) => (membership["rebate"] ??= new JsonObject()).AsObject();

        private static JsonObject Person(JsonObject person) => new()
        {
            ["givenName"] = person["givenName"]?.DeepClone(),
            ["surname"] = person["surname"]?.DeepClone(),
            ["dateOfBirth"] = person["birthDate"]?.DeepClone(),
            ["gender"] = Genders[person["gender"]?.GetValue<int>() ?? 0],
            ["isDependant"] = person["isDependant"]?.GetValue<bool>() ?? false,
        };

        private static string CanUpdate(JsonObject rebate, bool registered)
        {
            if (rebate["canUpdateOnline"]?.GetValue<bool>() != true)
            {
                return "Please contact us to update your rebate.";
            }
            return registered && rebate["tierId"] == null ? "You are not registered for the rebate." : null;
        }

        private static string MedicareProblem(JsonNode card) =>
            Regex.IsMatch((string)card?["cardNumber"] ?? string.Empty, @"^[2-6]\d{9}\d?$")
            && card["referenceNumber"]?.GetValue<int>() is >= 1 and <= 9
            && Regex.IsMatch((string)card["expiryDate"] ?? string.Empty, @"^(0[1-9]|1[0-2])/\d{4}$")
                ? null
                : "The Medicare card details are not complete.";

        private static string TierProblem(JsonNode tierId) => tierId?.GetValue<int>() is >= 0 and <= 3 ? null : "Please choose an income tier.";
    }
}
