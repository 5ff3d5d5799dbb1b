using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// A dependant's cover: requests to keep an adult dependant on family cover, kept in
    /// "familyCoverRequests", and student declarations, kept in "studentDeclarations", which make
    /// the person a student.
    /// </summary>
    public class DependantCoverEndpoints : IEndpoints
    {
        public record FamilyCoverRequest(DateTime? CoverStartDate);

        public record StudentDeclarationRequest(string Institution, int YearCommences, int YearConcludes, string StudyPeriod, bool StudyingFullTime);

        public void Map(WebApplication app)
        {
            app.MapPost("/api/dependants/{personId:int}/familycover", (HttpContext context, FundStore store, int personId, FamilyCoverRequest request) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var person = Dependant(membership, personId);
                    var rules = store.Fund["addPeopleRules"];
                    var start = request.CoverStartDate?.Date;
                    var error = person is null ? "Only a dependant on your membership can continue on family cover."
                        : start is null || start < DateTime.Today || start > DateTime.Today.AddDays((int)rules["maxCoverStartDays"])
                            ? $"Family cover can start from today to {(int)rules["maxCoverStartDays"]} days from today."
                        : start >= DateTime.Parse((string)person["birthDate"]).AddYears((int)rules["maxDependentAge"])
                            ? $"Family cover must start before {person["givenName"]} turns {rules["maxDependentAge"]}."
                        : null;
                    if (error != null)
                    {
                        return FundStore.Error(error);
                    }
                    (membership["familyCoverRequests"] ??= new JsonArray()).AsArray().Add(new JsonObject
                    {
                        ["personId"] = personId,
                        ["coverStartDate"] = start.Value.ToString("yyyy-MM-dd"),
                        ["dateRequested"] = DateTime.Today.ToString("yyyy-MM-dd"),
                    });
                    return Results.NoContent();
                }
            }));

            app.MapPost("/api/dependants/{personId:int}/studentdeclaration", (HttpContext context, FundStore store, int personId, StudentDeclarationRequest request) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var person = Dependant(membership, personId);
                    var error = person is null ? "Only a dependant on your membership can make a student declaration."
                        : string.IsNullOrWhiteSpace(request.Institution) ? "Please give the school or institution."
                        : !request.StudyingFullTime ? "Only full-time students can be covered as student dependants."
                        : request.YearCommences != DateTime.Today.Year || request.YearConcludes < request.YearCommences ? "Study must be declared from this year, and conclude this year or later."
                        : null;
                    if (error != null)
                    {
                        return FundStore.Error(error);
                    }
                    var stored = JsonNode.Parse(System.Text.Json.JsonSerializer.Serialize(request, FundStore.JsonOptions)).AsObject();
                    stored["personId"] = personId;
                    stored["dateDeclared"] = DateTime.Today.ToString("yyyy-MM-dd");
                    (membership["studentDeclarations"] ??= new JsonArray()).AsArray().Add(stored);
                    person["isStudent"] = true;
                    return Results.NoContent();
                }
            }));
        }

        private static JsonObject Dependant(JsonObject membership, int personId) =>
            membership["people"].AsArray().FirstOrDefault(p => (int)p["personId"] == personId && p["isDependant"]?.GetValue<bool>() == true)?.AsObject();
    }
}
