using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace FundApi
{
    /// <summary>
    /// A person's phone numbers, email and communication preferences, and the membership's home
    /// and postal addresses. The mobile and email are the person's own (people[]); home and work
    /// numbers, the addresses and the preferences live in "contactDetails" and "commsPrefs".
    /// </summary>
    public class ContactDetailsEndpoints : IEndpoints
    {
        public record PhoneNumberRequest(string Type, string Number);
        public record EmailRequest(string Email);
        public record AddressRequest(string Line1, string Line2, string Suburb, string StateCode, string Postcode, DateTime? EffectiveDate);
        public record CommsPrefsRequest(bool MshipEmail, bool PromoEmail, bool PromoSms, bool PromoPost, bool OpticalPromoEmail, bool OpticalPromoSms,
            bool OpticalPromoPost, bool DentalPromoEmail, bool DentalPromoSms, bool DentalPromoPost, bool Research);

        private static readonly string[] StateCodes = { "ACT", "NSW", "NT", "QLD", "SA", "TAS", "VIC", "WA" };

        public void Map(WebApplication app)
        {
            app.MapGet("/api/contactdetails/{personId:int}", (HttpContext context, FundStore store, int personId) => WithPerson(context, store, personId, (membership, person) =>
            {
                var details = Details(membership);
                var phones = details["phoneNumbers"]?[personId.ToString()];
                return Results.Json(new JsonObject
                {
                    ["phoneNumbers"] = new JsonArray(Phone("mobile", person["mobileNumber"]), Phone("home", phones?["home"]), Phone("work", phones?["work"])),
                    ["emailAddresses"] = new JsonArray(new JsonObject { ["email"] = (string)person["emailAddress"], ["isActive"] = true }),
                    ["homeAddress"] = details["homeAddress"]?.DeepClone(),
                    ["postalAddress"] = details["postalAddress"]?.DeepClone(),
                }, FundStore.JsonOptions);
            }));

            app.MapPut("/api/contactdetails/{personId:int}/phone", (HttpContext context, FundStore store, int personId, PhoneNumberRequest request) => WithPerson(context, store, personId, (membership, person) =>
            {
                var type = request.Type?.ToLowerInvariant() switch { "mobile" or "mobilesms" => "mobile", "home" => "home", "work" or "worksms" => "work", _ => null };
                if (type is null)
                {
                    return FundStore.Error("There is no such kind of phone number.");
                }
                if (type == "mobile" ? !IsMobile(request.Number) : !IsPhone(request.Number))
                {
                    return FundStore.Error(type == "mobile" ? "The mobile number isn't valid." : "The phone number isn't valid.");
                }
                if (type == "mobile")
                {
                    person["mobileNumber"] = request.Number.Trim();
                }
                else
                {
                    var phones = Details(membership)["phoneNumbers"] ??= new JsonObject();
                    (phones[personId.ToString()] ??= new JsonObject())[type] = request.Number.Trim();
                }
                return Results.NoContent();
            }));

            app.MapPut("/api/contactdetails/{personId:int}/email", (HttpContext context, FundStore store, int personId, EmailRequest request) => WithPerson(context, store, personId, (membership, person) =>
            {
                if (!IsEmail(request.Email))
                {
                    return FundStore.Error("The email address isn't valid.");
                }
                person["emailAddress"] = request.Email.Trim();
                return Results.NoContent();
            }));

            app.MapPut("/api/contactdetails/address/{addressType}", (HttpContext context, FundStore store, string addressType, AddressRequest request) => context.WithSession(session =>
            {
                var field = addressType.ToLowerInvariant() switch { "home" => "homeAddress", "postal" => "postalAddress", _ => null };
                var error = field is null ? "There is no such kind of address." : AddressError(request);
                lock (store.Lock)
                {
                    var details = Details(store.Memberships[session.MembershipId]);
                    var currentState = (string)details["homeAddress"]?["stateCode"];
                    if (error is null && field == "homeAddress" && currentState != null && !string.Equals(currentState, request.StateCode.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        error = "If you're moving to a different state, please contact us, as your cover and premium may change.";
                    }
                    if (error != null)
                    {
                        return FundStore.Error(error);
                    }
                    details[field] = new JsonObject
                    {
                        ["line1"] = request.Line1.Trim(),
                        ["line2"] = string.IsNullOrWhiteSpace(request.Line2) ? null : request.Line2.Trim(),
                        ["suburb"] = request.Suburb.Trim(),
                        ["stateCode"] = request.StateCode.Trim().ToUpperInvariant(),
                        ["postcode"] = request.Postcode.Trim(),
                        ["effectiveDate"] = request.EffectiveDate?.ToString("yyyy-MM-dd"),
                    };
                }
                return Results.NoContent();
            }));

            app.MapGet("/api/commsprefs/{personId:int}", (HttpContext context, FundStore store, int personId) => WithPerson(context, store, personId, (membership, person) =>
                Results.Json(membership["commsPrefs"]?[personId.ToString()]?.DeepClone() ?? new JsonObject(), FundStore.JsonOptions)));

            app.MapPut("/api/commsprefs/{personId:int}", (HttpContext context, FundStore store, int personId, CommsPrefsRequest request) => WithPerson(context, store, personId, (membership, person) =>
            {
                (membership["commsPrefs"] ??= new JsonObject())[personId.ToString()] = JsonSerializer.SerializeToNode(request, FundStore.JsonOptions);
                return Results.NoContent();
            }));
        }

        /// <summary>Runs the handler, under the store's lock, for a person of the signed-in membership.</summary>
        private static IResult WithPerson(HttpContext context, FundStore store, int personId, Func<JsonObject, JsonObject, IResult> handler) => context.WithSession(session =>
        {
            lock (store.Lock)
            {
                var membership = store.Memberships[session.MembershipId];
                var person = membership["people"].AsArray().FirstOrDefault(p => (int)p["personId"] == personId)?.AsObject();
                return person is null ? FundStore.Error("There is no such person on your membership.", StatusCodes.Status404NotFound) : handler(membership, person);
            }
        });

        private static JsonObject Details(JsonObject membership) => (membership["contactDetails"] ??= new JsonObject()).AsObject();

        private static JsonObject Phone(string type, JsonNode number) => new() { ["type"] = type, ["number"] = (string)number };

        private static string NationalNumber(string phone)
        {
            var digits = Regex.Replace(phone ?? "", @"[\s()-]", "");
            return digits.StartsWith("+61") ? "0" + digits[3..] : digits;
        }

        public static bool IsMobile(string phone) => Regex.IsMatch(NationalNumber(phone), @"^04\d{8}$");

        public static bool IsPhone(string phone) => Regex.IsMatch(NationalNumber(phone), @"^0[2-478]\d{8}$");

        public static bool IsEmail(string email) => !string.IsNullOrWhiteSpace(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>What is wrong with an address, or null: line 1, suburb, state and a four-digit postcode are needed.</summary>
        public static string AddressError(AddressRequest address) =>
            address is null || string.IsNullOrWhiteSpace(address.Line1) || string.IsNullOrWhiteSpace(address.Suburb) ? "The street address and suburb are needed."
            : !StateCodes.Contains(address.StateCode?.Trim().ToUpperInvariant()) ? "The state isn't valid."
            : !Regex.IsMatch(address.Postcode?.Trim() ?? "", @"^\d{4}$") ? "The postcode isn't valid."
            : null;
    }
}
