using System.Globalization;
using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// The membership's hospital and extras cover, the call backs a member asks for about it, the
    /// products the fund offers priced for the membership, and a change of cover.
    /// </summary>
    public class CoverEndpoints : IEndpoints
    {
        public record CallbackRequest(string Topic);
        public record CoverChangeRequest(string HospitalCode, string ExtrasCode, DateTime EffectiveDate, bool HasHeldHospitalCover, int? IncomeTier);

        /// <summary>The government rebate, as a share of the premium, for each income tier.</summary>
        private static readonly decimal[] RebateByTier = { 0.24608m, 0.16405m, 0.08202m, 0m };

        /// <summary>Premium periods in fortnights; the seed's rates are fortnightly.</summary>
        private static readonly Dictionary<string, decimal> Fortnights = new()
        {
            ["Week"] = 0.5m, ["Fortnight"] = 1m, ["Month"] = 26m / 12, ["Quarter"] = 6.5m, ["HalfYear"] = 13m, ["Year"] = 26m,
        };

        public void Map(WebApplication app)
        {
            app.MapGet("/api/policy/cover", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var cover = membership["cover"];
                    var hospitalCode = (string)cover?["hospitalCode"];
                    var extrasCode = (string)cover?["extrasCode"];
                    var hospital = Groups(store).FirstOrDefault(group => group["products"].AsArray().Any(p => (string)p["hospitalCode"] == hospitalCode));
                    var extras = Extras(store).FirstOrDefault(product => (string)product["extrasCode"] == extrasCode);
                    var price = new Pricing(membership, 0m);
                    return Results.Json(new JsonObject
                    {
                        ["hospital"] = hospital is null ? null : GroupAnswer(store, hospital, price, membership, hospitalCode),
                        ["extras"] = extras is null ? null : ExtrasAnswer(store, extras, price, membership),
                        ["hospitalInfo"] = store.Fund["hospitalInfo"]?.DeepClone(),
                        ["hospitalTermsAndConditions"] = store.Fund["hospitalTermsAndConditions"]?.DeepClone(),
                        ["callbackRequests"] = new JsonArray((membership["callbackRequests"]?.AsArray() ?? new JsonArray()).Select(r => (JsonNode)JsonValue.Create((string)r["topic"])).ToArray()),
                    }, FundStore.JsonOptions);
                }
            }));

            app.MapPost("/api/policy/cover/callbacks", (HttpContext context, CallbackRequest request, FundStore store) => context.WithSession(session =>
            {
                if (string.IsNullOrWhiteSpace(request?.Topic))
                {
                    return FundStore.Error("Please say what you would like us to call you about.");
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (membership["callbackRequests"] is not JsonArray requests)
                    {
                        membership["callbackRequests"] = requests = new JsonArray();
                    }
                    requests.Add(new JsonObject { ["topic"] = request.Topic, ["requested"] = DateTime.Today.ToString("yyyy-MM-dd") });
                }
                return Results.NoContent();
            }));

            app.MapGet("/api/cover/products", (HttpContext context, FundStore store, bool? hasHeldHospitalCover, int? incomeTier) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var price = new Pricing(membership, Rebate(hasHeldHospitalCover == true, incomeTier));
                    return Results.Json(new JsonObject
                    {
                        ["hospitalGroups"] = new JsonArray(Groups(store).Where(IsActive).Select(group => (JsonNode)GroupAnswer(store, group, price, membership, null)).ToArray()),
                        ["extrasProducts"] = new JsonArray(Extras(store).Where(IsActive).Select(product => (JsonNode)ExtrasAnswer(store, product, price, membership)).ToArray()),
                    }, FundStore.JsonOptions);
                }
            }));

            app.MapPost("/api/policy/cover", (HttpContext context, CoverChangeRequest request, FundStore store) => context.WithSession(session =>
            {
                if (string.IsNullOrWhiteSpace(request.HospitalCode) && string.IsNullOrWhiteSpace(request.ExtrasCode))
                {
                    return FundStore.Error("Please choose a hospital or extras cover.");
                }
                var latest = DateTime.Today.AddMonths(2);
                if (request.EffectiveDate.Date < DateTime.Today || request.EffectiveDate.Date > latest)
                {
                    return FundStore.Error($"Your new cover must start between {DateTime.Today:d MMMM yyyy} and {latest:d MMMM yyyy}.");
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var group = Groups(store).Where(IsActive).FirstOrDefault(g => g["products"].AsArray().Any(p => (string)p["hospitalCode"] == request.HospitalCode));
                    var extras = Extras(store).Where(IsActive).FirstOrDefault(product => (string)product["extrasCode"] == request.ExtrasCode);
                    if ((request.HospitalCode != null && group is null) || (request.ExtrasCode != null && extras is null))
                    {
                        return FundStore.Error("The cover you chose is no longer offered. Please choose another.");
                    }
                    var price = new Pricing(membership, Rebate(request.HasHeldHospitalCover, request.IncomeTier));
                    var hospital = group?["products"].AsArray().First(p => (string)p["hospitalCode"] == request.HospitalCode);
                    var premium = (hospital is null ? 0 : price.Of(hospital)) + (extras is null ? 0 : price.Of(extras));
                    var names = new[] { (string)group?["groupName"], (string)extras?["name"] }.Where(name => name != null);

                    membership["cover"] = new JsonObject { ["hospitalCode"] = request.HospitalCode, ["extrasCode"] = request.ExtrasCode, ["frequency"] = price.Frequency };
                    var plan = membership["plan"].AsObject();
                    plan["productRate"]["product"] = new JsonObject { ["productCode"] = string.Join("/", new[] { request.HospitalCode, request.ExtrasCode }.Where(code => code != null)), ["name"] = string.Join(" and ", names) };
                    plan["contributionText"] = $"${premium.ToString("#,##0.00", CultureInfo.InvariantCulture)} per {(price.Frequency == "HalfYear" ? "half year" : price.Frequency.ToLowerInvariant())}";
                    plan["productDescriptionUri"] = (string)(group ?? extras)["webpage"];
                    if (extras is null && membership["benefits"] is JsonObject benefits)
                    {
                        benefits["coveredPersonIds"] = new JsonArray();
                    }
                    if (membership["coverChanges"] is not JsonArray changes)
                    {
                        membership["coverChanges"] = changes = new JsonArray();
                    }
                    changes.Add(new JsonObject { ["hospitalCode"] = request.HospitalCode, ["extrasCode"] = request.ExtrasCode, ["effectiveDate"] = request.EffectiveDate.ToString("yyyy-MM-dd"), ["incomeTier"] = request.IncomeTier });
                    return Results.Json(plan.DeepClone(), FundStore.JsonOptions);
                }
            }));
        }

        private static IEnumerable<JsonObject> Groups(FundStore store) => store.Fund["hospitalGroups"].AsArray().Select(group => group.AsObject());

        private static IEnumerable<JsonObject> Extras(FundStore store) => store.Fund["extrasProducts"].AsArray().Select(product => product.AsObject());

        private static bool IsActive(JsonObject product) => product["isActive"]?.GetValue<bool>() == true;

        /// <summary>The rebate for a member who has held hospital cover and gave their income tier; none otherwise.</summary>
        private static decimal Rebate(bool hasHeldHospitalCover, int? incomeTier) =>
            hasHeldHospitalCover && incomeTier is >= 0 and < 4 ? RebateByTier[incomeTier.Value] : 0m;

        /// <summary>
        /// A hospital product group as the app reads it: its categories in full and its products
        /// priced for the membership, or only the given product when one is named.
        /// </summary>
        private static JsonObject GroupAnswer(FundStore store, JsonObject group, Pricing price, JsonObject membership, string onlyCode)
        {
            var categories = store.Fund["clinicalCategories"].AsArray();
            JsonArray Categories(string field) => new JsonArray(group[field].AsArray()
                .Select(code => categories.First(category => (string)category["code"] == (string)code).DeepClone()).ToArray());
            var current = (string)membership["cover"]?["hospitalCode"];
            return new JsonObject
            {
                ["groupId"] = (string)group["groupId"],
                ["groupName"] = (string)group["groupName"],
                ["description"] = (string)group["description"],
                ["webpage"] = (string)group["webpage"],
                ["maxServices"] = categories.Count,
                ["includedCategories"] = Categories("includedCategories"),
                ["restrictedCategories"] = Categories("restrictedCategories"),
                ["excludedCategories"] = Categories("excludedCategories"),
                ["products"] = new JsonArray(group["products"].AsArray()
                    .Where(product => onlyCode == null || (string)product["hospitalCode"] == onlyCode)
                    .Select(product => (JsonNode)new JsonObject
                    {
                        ["hospitalCode"] = (string)product["hospitalCode"],
                        ["excessString"] = (string)product["excessString"],
                        ["netAmount"] = price.Of(product),
                        ["frequency"] = price.Frequency,
                        ["isCurrent"] = (string)product["hospitalCode"] == current,
                        ["isActive"] = IsActive(group),
                    }).ToArray()),
            };
        }

        private static JsonObject ExtrasAnswer(FundStore store, JsonObject product, Pricing price, JsonObject membership)
        {
            var answer = product.DeepClone().AsObject();
            answer.Remove("rates");
            answer["maxServices"] = Extras(store).SelectMany(p => p["includedExtrasOptions"].AsArray().Select(option => (string)option["name"])).Distinct().Count();
            answer["netAmount"] = price.Of(product);
            answer["frequency"] = price.Frequency;
            answer["isCurrent"] = (string)product["extrasCode"] == (string)membership["cover"]?["extrasCode"];
            return answer;
        }

        /// <summary>Prices a product for the membership's class and premium period, less the rebate.</summary>
        private sealed class Pricing(JsonObject membership, decimal rebate)
        {
            public string Frequency { get; } = (string)membership["cover"]?["frequency"] ?? "Fortnight";

            public decimal Of(JsonNode product)
            {
                var classCode = (string)membership["plan"]["productRate"]["membershipClass"]["code"];
                var fortnightly = product["rates"][classCode].GetValue<decimal>();
                return Math.Round(fortnightly * Fortnights[Frequency] * (1 - rebate), 2, MidpointRounding.AwayFromZero);
            }
        }
    }
}
