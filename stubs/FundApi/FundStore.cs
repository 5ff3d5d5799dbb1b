using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// The stand-in's data: the seed file's members and memberships, read once and then changed in
    /// memory by what the app sends, plus the sessions and one-time codes it hands out.
    /// </summary>
    public class FundStore
    {
        public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

        /// <summary>How long a session's token is accepted.</summary>
        public static TimeSpan SessionLength { get; set; } = TimeSpan.FromMinutes(30);

        /// <summary>The seed's "fund" object: what the API tells anyone about the fund.</summary>
        public JsonObject Fund { get; set; } = new();

        public List<Member> Members { get; set; } = new();

        /// <summary>Each membership as the API answers it, keyed by membership id.</summary>
        public Dictionary<string, JsonObject> Memberships { get; set; } = new();

        public ConcurrentDictionary<string, Session> Sessions { get; } = new();

        public ConcurrentDictionary<string, PendingSignIn> PendingSignIns { get; } = new();

        /// <summary>Codes from the stand-in's sign-in page, waiting to be exchanged for a token.</summary>
        public ConcurrentDictionary<string, string> OAuthCodes { get; } = new();

        /// <summary>Where each code the stand-in "sent" went, newest last; tests read it.</summary>
        public ConcurrentQueue<SentCode> SentCodes { get; } = new();

        public object Lock { get; } = new();

        /// <summary>The card payment gateway's stand-in: it declines every charge unless a test approves.</summary>
        public PaymentGateway Gateway { get; } = new();

        /// <summary>
        /// Reads the seed file, merging in the other .json files beside it: each holds
        /// "memberships" keyed by membership id with more fields for them, and may add "fund"
        /// fields and "members". Arrays are appended to, objects merged.
        /// </summary>
        public static FundStore Load(string path)
        {
            var seed = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            foreach (var extra in Directory.GetFiles(Path.GetDirectoryName(path), "*.json").Where(file => Path.GetFileName(file) != Path.GetFileName(path)).OrderBy(file => file))
            {
                var part = JsonNode.Parse(File.ReadAllText(extra)).AsObject();
                foreach (var (id, fields) in part["memberships"]?.AsObject() ?? new JsonObject())
                {
                    Merge(seed["memberships"].AsArray().First(m => (string)m["membershipId"] == id).AsObject(), fields.AsObject());
                }
                Merge(seed["fund"].AsObject(), part["fund"]?.AsObject() ?? new JsonObject());
                foreach (var member in part["members"]?.AsArray() ?? new JsonArray())
                {
                    seed["members"].AsArray().Add(member.DeepClone());
                }
            }
            ResolveRelativeDates(seed, DateTime.Today);
            var store = new FundStore
            {
                Fund = seed["fund"].AsObject(),
                Members = seed["members"].Deserialize<List<Member>>(JsonOptions),
            };
            foreach (var membership in seed["memberships"].AsArray())
            {
                store.Memberships[membership["membershipId"].GetValue<string>()] = membership.DeepClone().AsObject();
            }
            return store;
        }

        private static void Merge(JsonObject target, JsonObject source)
        {
            foreach (var (key, value) in source)
            {
                if (target[key] is JsonArray array && value is JsonArray items)
                    foreach (var item in items) array.Add(item.DeepClone());
                else if (target[key] is JsonObject obj && value is JsonObject fields)
                    Merge(obj, fields);
                else
                    target[key] = value?.DeepClone();
            }
        }

        /// <summary>
        /// Seed values such as "today-30d" or "today+2m" become that day's date, so the seed stays
        /// current: claims stay recent and premiums keep their due dates.
        /// </summary>
        public static void ResolveRelativeDates(JsonNode node, DateTime today)
        {
            switch (node)
            {
                case JsonObject obj:
                    foreach (var (key, value) in obj.ToList())
                    {
                        if (value is JsonValue v && v.TryGetValue<string>(out var text) && TryRelativeDate(text, today, out var date))
                            obj[key] = date;
                        else
                            ResolveRelativeDates(value, today);
                    }
                    break;
                case JsonArray array:
                    for (var i = 0; i < array.Count; i++)
                    {
                        if (array[i] is JsonValue v && v.TryGetValue<string>(out var text) && TryRelativeDate(text, today, out var date))
                            array[i] = date;
                        else
                            ResolveRelativeDates(array[i], today);
                    }
                    break;
            }
        }

        private static bool TryRelativeDate(string text, DateTime today, out string date)
        {
            date = null;
            var match = System.Text.RegularExpressions.Regex.Match(text, @"^today(?:([+-]\d+)([dmy]))?$");
            if (!match.Success)
            {
                return false;
            }
            var day = today;
            if (match.Groups[1].Success)
            {
                var amount = int.Parse(match.Groups[1].Value);
                day = match.Groups[2].Value switch { "d" => day.AddDays(amount), "m" => day.AddMonths(amount), _ => day.AddYears(amount) };
            }
            date = day.ToString("yyyy-MM-dd");
            return true;
        }

        /// <summary>The given person's display name on a membership.</summary>
        public static string PersonName(JsonObject membership, int personId)
        {
            var person = membership["people"].AsArray().FirstOrDefault(p => (int)p["personId"] == personId);
            return person is null ? null : $"{person["givenName"]} {person["surname"]}";
        }

        /// <summary>
        /// The registered member signing in: a membership may have several, each with its own
        /// password, who all sign in with the membership ID (or their own username).
        /// </summary>
        public Member SignInMember(string login, string password) =>
            Members.FirstOrDefault(member => member.Registered && member.Password == password
                && (string.Equals(member.Username, login?.Trim(), StringComparison.OrdinalIgnoreCase) || member.MembershipId == login?.Trim()));

        public Member FindMember(string username) =>
            Members.FirstOrDefault(member => string.Equals(member.Username, username?.Trim(), StringComparison.OrdinalIgnoreCase));

        public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24));

        /// <summary>A fresh code of the given number of digits.</summary>
        public static string NewCode(int digits = 6) => RandomNumberGenerator.GetInt32(0, (int)Math.Pow(10, digits)).ToString(new string('0', digits));

        /// <summary>Prints the code the way a real API would text or email it, and remembers it.</summary>
        public void Send(string channel, string destination, string purpose, string code)
        {
            SentCodes.Enqueue(new SentCode(channel, destination, purpose, code));
            Console.WriteLine($"[FundApi] {purpose} code {code} sent by {channel} to {destination}");
        }

        public Session StartSession(Member member)
        {
            var session = new Session(NewToken(), member.MembershipId, member.Username, DateTimeOffset.UtcNow.Add(SessionLength));
            Sessions[session.Token] = session;
            return session;
        }

        /// <summary>The live session whose token the request carries, or null.</summary>
        public Session SessionOf(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return Sessions.TryGetValue(header["Bearer ".Length..].Trim(), out var session) && session.ExpiresUtc > DateTimeOffset.UtcNow
                ? session
                : null;
        }

        /// <summary>The node as JSON; nothing as JSON null, which a client reads as nothing rather than as an empty body.</summary>
        public static IResult JsonOrNull(JsonNode node) => node is null ? Results.Text("null", "application/json") : Results.Json(node, JsonOptions);

        public static IResult Error(string message, int statusCode = StatusCodes.Status400BadRequest) =>
            Results.Json(new { message }, JsonOptions, statusCode: statusCode);
    }

    /// <summary>A member's online access: how they sign in and where codes can be sent.</summary>
    public class Member
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string MembershipId { get; set; }
        public int PersonId { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public bool Registered { get; set; } = true;
    }

    public record Session(string Token, string MembershipId, string Username, DateTimeOffset ExpiresUtc);

    public record PendingSignIn(string MfaToken, string Username, DateTimeOffset ExpiresUtc)
    {
        public string Code { get; set; }
    }

    public record SentCode(string Channel, string Destination, string Purpose, string Code);

    /// <summary>A job's endpoints; Program maps every class that implements it.</summary>
    public interface IEndpoints
    {
        void Map(WebApplication app);
    }

    public static class EndpointExtensions
    {
        /// <summary>Runs the handler for a signed-in member's session, or answers 401.</summary>
        public static IResult WithSession(this HttpContext context, Func<Session, IResult> handler)
        {
            var session = context.RequestServices.GetRequiredService<FundStore>().SessionOf(context);
            return session is null ? FundStore.Error("Your session has expired. Please sign in again.", StatusCodes.Status401Unauthorized) : handler(session);
        }
    }
}
