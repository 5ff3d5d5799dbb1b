using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace FundApi
{
    /// <summary>
    /// Stands in for the card payment gateway: it checks the card it is sent and answers declined,
    /// unless a test's own call has set Approve. An approved charge gets a receipt number.
    /// </summary>
    public class PaymentGateway
    {
        /// <summary>Set only by a test; nothing the app sends makes the gateway approve.</summary>
        public bool Approve { get; set; }

        /// <summary>Approved charges by receipt number, for the member API to check.</summary>
        public ConcurrentDictionary<string, ApprovedCharge> Charges { get; } = new();
    }

    public record ApprovedCharge(string MerchantReference, decimal Amount)
    {
        public bool Applied { get; set; }
    }

    /// <summary>The payment gateway stand-in, and the member API's record of a card payment.</summary>
    public class PaymentEndpoints : IEndpoints
    {
        public record CardPaymentRequest(string MerchantReference, decimal Amount, string CardHolderName, string CardNumber, string ExpiryDate, string Cvv);

        public record PaymentRecord(string ReceiptNumber, decimal Amount, DateTime DatePaidTo, string EmailReceiptTo, string SmsReceiptTo);

        public void Map(WebApplication app)
        {
            app.MapPost("/gateway/payments", (CardPaymentRequest request, FundStore store) =>
            {
                var reason = CardProblem(request);
                if (reason == null && !store.Gateway.Approve)
                {
                    reason = "Your card issuer declined this payment.";
                }
                if (reason != null)
                {
                    return Results.Json(new { approved = false, responseText = reason }, FundStore.JsonOptions);
                }
                var receipt = "R" + FundStore.NewCode(8);
                store.Gateway.Charges[receipt] = new ApprovedCharge(request.MerchantReference, request.Amount);
                return Results.Json(new { approved = true, receiptNumber = receipt }, FundStore.JsonOptions);
            });

            app.MapPost("/api/payments", (HttpContext context, PaymentRecord record, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    if (record.ReceiptNumber == null || !store.Gateway.Charges.TryGetValue(record.ReceiptNumber, out var charge)
                        || charge.Applied || charge.MerchantReference != session.MembershipId || charge.Amount != record.Amount)
                    {
                        return FundStore.Error("We couldn't find that payment at the gateway.");
                    }
                    var plan = store.Memberships[session.MembershipId]["plan"].AsObject();
                    if (record.DatePaidTo.Date <= DateTime.Parse((string)plan["datePaidTo"], CultureInfo.InvariantCulture))
                    {
                        return FundStore.Error("The new paid-to date must be after the current one.");
                    }
                    charge.Applied = true;
                    var today = DateTime.Today.ToString("yyyy-MM-dd");
                    plan["datePaidTo"] = record.DatePaidTo.ToString("yyyy-MM-dd");
                    plan["lastPayment"] = new JsonObject { ["amount"] = record.Amount, ["date"] = today };
                    var membership = store.Memberships[session.MembershipId];
                    membership["payments"] ??= new JsonArray();
                    membership["payments"].AsArray().Add(new JsonObject
                    {
                        ["receiptNumber"] = record.ReceiptNumber,
                        ["amount"] = record.Amount,
                        ["date"] = today,
                        ["datePaidTo"] = plan["datePaidTo"]?.DeepClone(),
                        ["emailReceiptTo"] = record.EmailReceiptTo,
                        ["smsReceiptTo"] = record.SmsReceiptTo,
                    });
                    return Results.Json(new { receiptNumber = record.ReceiptNumber, datePaidTo = plan["datePaidTo"]?.DeepClone() }, FundStore.JsonOptions);
                }
            }));
        }

        /// <summary>Why the gateway can't charge this card, or null.</summary>
        private static string CardProblem(CardPaymentRequest request)
        {
            var digits = Regex.Replace(request.CardNumber ?? string.Empty, @"\D", string.Empty);
            var luhn = digits.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;
            if (digits.Length != 16 || !luhn)
            {
                return "The card number is not valid.";
            }
            if (!DateTime.TryParseExact(request.ExpiryDate, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiry) || expiry.AddMonths(1) <= DateTime.Today)
            {
                return "The card has expired.";
            }
            if (!Regex.IsMatch(request.Cvv ?? string.Empty, @"^\d{3}$") || string.IsNullOrWhiteSpace(request.CardHolderName))
            {
                return "The card details are not complete.";
            }
            return request.Amount > 0 ? null : "The amount must be more than $0.";
        }
    }
}
