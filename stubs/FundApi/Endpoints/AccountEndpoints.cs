using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace FundApi
{
    /// <summary>
    /// The account premiums are paid from and the one benefits are paid into, which only the policy
    /// holder may change; the bank branch of a BSB; and how often premiums are paid.
    /// </summary>
    public class AccountEndpoints : IEndpoints
    {
        public record FrequencyChange(string Frequency, DateTime NextDueDate);

        /// <summary>Each frequency's code: how many premiums a year, and what one period is called.</summary>
        private static readonly Dictionary<string, (int PerYear, string Period)> Frequencies = new()
        {
            ["W"] = (52, "week"), ["F"] = (26, "fortnight"), ["M"] = (12, "month"),
            ["Q"] = (4, "quarter"), ["H"] = (2, "half-year"), ["Y"] = (1, "year"),
        };

        /// <summary>The app's account types by name or number, as the member API stores them: 0 direct debit, 1 credit card.</summary>
        private static readonly Dictionary<string, int> OnlineAccountTypes = new()
        {
            ["0"] = 0, ["directdebit"] = 0, ["debitaccount"] = 0, ["1"] = 1, ["creditcard"] = 1,
        };

        private static string NormalBsb(string bsb) =>
            Regex.IsMatch(bsb?.Trim() ?? "", @"^\d{3}-?\d{3}$") ? bsb.Trim().Replace("-", "").Insert(3, "-") : null;

        /// <summary>The bank account as stored, or why it is refused.</summary>
        private static (JsonObject Account, string Problem) BankAccount(JsonNode account)
        {
            var name = ((string)account?["accountName"])?.Trim();
            var bsb = NormalBsb((string)account?["bsb"]);
            var number = Regex.Replace((string)account?["accountNumber"] ?? "", @"[\s-]", "");
            if (string.IsNullOrEmpty(name) || !Regex.IsMatch(name, @"^[A-Za-z][A-Za-z '&.,-]{0,31}$"))
                return (null, "Please enter the account name, up to 32 letters.");
            if (bsb is null)
                return (null, "Please enter a 6-digit BSB.");
            if (!Regex.IsMatch(number, @"^\d{5,9}$"))
                return (null, "Please enter an account number of 5 to 9 digits.");
            return (new JsonObject { ["accountName"] = name, ["bsb"] = bsb, ["accountNumber"] = number }, null);
        }

        private static bool IsPolicyHolder(FundStore store, Session session, JsonObject membership)
        {
            var personId = store.FindMember(session.Username)?.PersonId;
            return membership["people"].AsArray().Any(p => (int)p["personId"] == personId && p["isPolicyHolder"]?.GetValue<bool>() == true);
        }

        public void Map(WebApplication app)
        {
            app.MapGet("/api/membership/contributionaccount", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return FundStore.JsonOrNull(store.Memberships[session.MembershipId]["contributionAccount"]?.DeepClone());
                }
            }));

            app.MapPut("/api/membership/contributionaccount", (HttpContext context, JsonObject account, FundStore store) => context.WithSession(session =>
            {
                if (!OnlineAccountTypes.TryGetValue(account["accountType"]?.ToString().ToLowerInvariant() ?? "", out var accountType))
                {
                    return FundStore.Error("Premiums can be paid online only by direct debit or credit card.");
                }
                var stored = new JsonObject { ["accountType"] = accountType };
                if (accountType == 0)
                {
                    var (bank, problem) = BankAccount(account["bankAccount"]);
                    if (problem is not null)
                        return FundStore.Error(problem);
                    stored["bankAccount"] = bank;
                }
                else
                {
                    var card = account["creditCard"];
                    var number = Regex.Replace((string)card?["cardNumber"] ?? "", @"\s", "");
                    if (string.IsNullOrWhiteSpace((string)card?["cardHolderName"]))
                        return FundStore.Error("Please enter the name on the card.");
                    if (!Regex.IsMatch(number, @"^\d{13,19}$") || !Regex.IsMatch((string)card["expiryDate"] ?? "", @"^(0[1-9]|1[0-2])/\d{2}$"))
                        return FundStore.Error("Please enter a valid card number and expiry date.");
                    stored["creditCard"] = new JsonObject { ["cardHolderName"] = ((string)card["cardHolderName"]).Trim(), ["maskedCardNumber"] = $"**** **** **** {number[^4..]}" };
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (!IsPolicyHolder(store, session, membership))
                        return FundStore.Error("Only the policy holder can change how premiums are paid.", StatusCodes.Status403Forbidden);
                    membership["contributionAccount"] = stored;
                }
                return Results.NoContent();
            }));

            app.MapGet("/api/membership/benefitaccount", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return FundStore.JsonOrNull(store.Memberships[session.MembershipId]["benefitAccount"]?.DeepClone());
                }
            }));

            app.MapPut("/api/membership/benefitaccount", (HttpContext context, JsonObject account, FundStore store) => context.WithSession(session =>
            {
                var (bank, problem) = BankAccount(account["bankAccount"]);
                if (problem is not null)
                    return FundStore.Error(problem);
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (!IsPolicyHolder(store, session, membership))
                        return FundStore.Error("Only the policy holder can change the benefit account.", StatusCodes.Status403Forbidden);
                    membership["benefitAccount"] = new JsonObject { ["bankAccount"] = bank };
                }
                return Results.NoContent();
            }));

            app.MapGet("/api/bsb/{bsb}", (HttpContext context, string bsb, FundStore store) => context.WithSession(session =>
            {
                var normal = NormalBsb(bsb);
                lock (store.Lock)
                {
                    var branch = normal is null ? null : store.Fund["bsbs"]?[normal]?.DeepClone().AsObject();
                    if (branch is null)
                        return FundStore.Error("We can't find this BSB. Please check it.", StatusCodes.Status404NotFound);
                    branch["bsb"] = normal;
                    return Results.Json(branch, FundStore.JsonOptions);
                }
            }));

            app.MapGet("/api/policy/contributionamount", (HttpContext context, string frequency, FundStore store) => context.WithSession(session =>
            {
                if (frequency is null || !Frequencies.ContainsKey(frequency))
                    return FundStore.Error("There is no such frequency.");
                lock (store.Lock)
                {
                    return Results.Json(new { amount = AmountAt(store.Memberships[session.MembershipId]["plan"], frequency) }, FundStore.JsonOptions);
                }
            }));

            app.MapPut("/api/policy/contributionfrequency", (HttpContext context, FrequencyChange change, FundStore store) => context.WithSession(session =>
            {
                if (change.Frequency is null || !Frequencies.ContainsKey(change.Frequency))
                    return FundStore.Error("There is no such frequency.");
                if (change.NextDueDate.Date < DateTime.Today)
                    return FundStore.Error("The next due date can't be in the past.");
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (!IsPolicyHolder(store, session, membership))
                        return FundStore.Error("Only the policy holder can change how often premiums are paid.", StatusCodes.Status403Forbidden);
                    var plan = membership["plan"];
                    var amount = AmountAt(plan, change.Frequency);
                    plan["contributionAmount"] = amount;
                    plan["contributionFrequency"] = change.Frequency;
                    plan["contributionText"] = $"${amount.ToString("#,##0.00", CultureInfo.InvariantCulture)} per {Frequencies[change.Frequency].Period}";
                    plan["dateNextContribution"] = change.NextDueDate.ToString("yyyy-MM-dd");
                }
                return Results.NoContent();
            }));
        }

        /// <summary>The plan's premium if paid at the given frequency: the same amount a year, split differently.</summary>
        private static decimal AmountAt(JsonNode plan, string frequency)
        {
            var perYear = Frequencies[(string)plan["contributionFrequency"]].PerYear * plan["contributionAmount"].GetValue<decimal>();
            return Math.Round(perYear / Frequencies[frequency].PerYear, 2, MidpointRounding.AwayFromZero);
        }
    }
}
