using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// The fund's rules for the people a membership covers ("addPeopleRules"), and adding people:
    /// each joins the membership's "people", the request is kept in "addPeopleRequests", and the
    /// plan's membership class follows who is covered.
    /// </summary>
    public class AddPeopleEndpoints : IEndpoints
    {
        public void Map(WebApplication app)
        {
            app.MapGet("/api/membership/people/rules", (HttpContext context, FundStore store) => context.WithSession(session =>
                Results.Json(store.Fund["addPeopleRules"]?.DeepClone(), FundStore.JsonOptions)));

            app.MapPost("/api/membership/people", (HttpContext context, FundStore store, JsonObject request) => context.WithSession(session =>
            {
                var people = request["people"]?.AsArray() ?? new JsonArray();
                var error = people.Count == 0 ? "Please add at least one person."
                    : request["allMembersEligibleForMedicare"] is null ? "Please tell us whether everyone is eligible for Medicare."
                    : people.Select(person => PersonError(person.AsObject(), store.Fund["addPeopleRules"])).FirstOrDefault(e => e != null);
                if (error != null)
                {
                    return FundStore.Error(error);
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var covered = membership["people"].AsArray();
                    var nextId = covered.Max(p => (int)p["personId"]) + 1;
                    var added = new JsonArray();
                    foreach (var person in people)
                    {
                        var type = TypeOf(person);
                        var stored = new JsonObject
                        {
                            ["personId"] = nextId++,
                            ["givenName"] = ((string)person["givenName"]).Trim(),
                            ["middleName"] = (string)person["middleName"],
                            ["surname"] = ((string)person["surname"]).Trim(),
                            ["gender"] = (string)person["genderText"] switch { "Male" => 1, "Female" => 2, _ => 0 },
                            ["birthDate"] = DateTime.Parse((string)person["birthDate"]).ToString("yyyy-MM-dd"),
                            ["joinDate"] = DateTime.Parse((string)person["effectiveDate"]).ToString("yyyy-MM-dd"),
                            ["relationshipTypeText"] = (string)person["relationshipTypeText"],
                            ["isPartner"] = type == "SpousePartner",
                            ["isDependant"] = type != "SpousePartner",
                            ["isStudent"] = person["isStudent"]?.GetValue<bool>() == true,
                            ["emailAddress"] = (string)person["emailAddress"],
                            ["mobileNumber"] = (string)person["mobileNumber"],
                            ["canManageMember"] = true,
                        };
                        covered.Add(stored);
                        added.Add(stored.DeepClone());
                    }
                    var adults = covered.Count(p => p["isPolicyHolder"]?.GetValue<bool>() == true || p["isPartner"]?.GetValue<bool>() == true);
                    var dependants = covered.Count(p => p["isDependant"]?.GetValue<bool>() == true);
                    membership["plan"]["productRate"]["membershipClass"] = dependants == 0
                        ? (adults > 1 ? new JsonObject { ["code"] = "C", ["description"] = "Couple" } : new JsonObject { ["code"] = "S", ["description"] = "Single" })
                        : (adults > 1 ? new JsonObject { ["code"] = "F", ["description"] = "Family" } : new JsonObject { ["code"] = "SP", ["description"] = "Single parent family" });
                    var kept = request.DeepClone().AsObject();
                    kept["dateRequested"] = DateTime.Today.ToString("yyyy-MM-dd");
                    (membership["addPeopleRequests"] ??= new JsonArray()).AsArray().Add(kept);
                    return Results.Json(added, FundStore.JsonOptions);
                }
            }));
        }

        /// <summary>"SpousePartner", "Dependant" or "NewBorn", sent by name or by number.</summary>
        private static string TypeOf(JsonNode person) => person["addPeopleType"]?.ToString() switch
        {
            "1" or "spousePartner" or "SpousePartner" => "SpousePartner",
            "2" or "dependant" or "Dependant" => "Dependant",
            _ => "NewBorn",
        };

        /// <summary>Why the person can't be added, or null.</summary>
        private static string PersonError(JsonObject person, JsonNode rules)
        {
            var today = DateTime.Today;
            var type = TypeOf(person);
            if (string.IsNullOrWhiteSpace((string)person["givenName"]) || string.IsNullOrWhiteSpace((string)person["surname"]) || string.IsNullOrWhiteSpace((string)person["relationshipTypeText"]))
            {
                return "Please give each person's name and relationship to you.";
            }
            if (!DateTime.TryParse((string)person["birthDate"], out var birth) || birth.Date > today)
            {
                return $"Please give {person["givenName"]}'s date of birth.";
            }
            if (type == "NewBorn" && birth.Date <= today.AddMonths(-(int)rules["maximumNewbornAgeMonths"]))
            {
                return $"Newborns must be under {rules["maximumNewbornAgeMonths"]} months of age.";
            }
            if (type == "Dependant" && birth.Date.AddYears((int)rules["maxDependentAge"]) <= today)
            {
                return $"Dependants must be under {rules["maxDependentAge"]}.";
            }
            var earliest = type == "NewBorn" ? birth.Date : today;
            var latest = today.AddDays((int)rules["maxCoverStartDays"]);
            if (!DateTime.TryParse((string)person["effectiveDate"], out var start) || start.Date < earliest || start.Date > latest)
            {
                return $"{person["givenName"]}'s cover must start from {earliest:dd/MM/yyyy} to {latest:dd/MM/yyyy}.";
            }
            var medicare = ((string)person["medicareCardNumber"] ?? "").Replace(" ", "");
            if (person["haveMedicare"]?.GetValue<bool>() == true && !System.Text.RegularExpressions.Regex.IsMatch(medicare, @"^\d{10,11}$"))
            {
                return $"{person["givenName"]}'s Medicare card number isn't valid.";
            }
            return null;
        }
    }
}
