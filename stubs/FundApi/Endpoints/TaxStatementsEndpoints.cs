using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// The membership's tax statements: the list for a person, and each one as a PDF made from the
    /// statement's figures when it is asked for.
    /// </summary>
    public class TaxStatementsEndpoints : IEndpoints
    {
        public void Map(WebApplication app)
        {
            app.MapGet("/api/taxstatements", (HttpContext context, FundStore store, int personId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var statements = Statements(store.Memberships[session.MembershipId], personId)
                        .OrderByDescending(statement => (int)statement["year"])
                        .Select(statement => (JsonNode)new JsonObject
                        {
                            ["personId"] = personId,
                            ["year"] = (int)statement["year"],
                            ["description"] = Period((int)statement["year"]),
                        });
                    return Results.Json(new JsonArray(statements.ToArray()), FundStore.JsonOptions);
                }
            }));

            app.MapGet("/api/taxstatements/{year}", (HttpContext context, FundStore store, int year, int personId) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    var statement = Statements(membership, personId).FirstOrDefault(s => (int)s["year"] == year);
                    if (statement is null)
                    {
                        return FundStore.Error("There is no tax statement for that year.", StatusCodes.Status404NotFound);
                    }
                    var pdf = Pdf(
                        "Health Fund tax statement",
                        $"Membership {session.MembershipId}",
                        FundStore.PersonName(membership, personId),
                        Period(year),
                        $"Premiums paid: ${statement["premiumsPaid"].GetValue<decimal>().ToString("N2", CultureInfo.InvariantCulture)}",
                        $"Australian Government Rebate received: ${statement["rebateReceived"].GetValue<decimal>().ToString("N2", CultureInfo.InvariantCulture)}");
                    return Results.File(pdf, "application/pdf", $"TaxStatement{year}.pdf");
                }
            }));
        }

        private static IEnumerable<JsonObject> Statements(JsonObject membership, int personId) =>
            (membership["taxStatements"]?.AsArray() ?? new JsonArray()).Select(s => s.AsObject()).Where(s => (int)s["personId"] == personId);

        private static string Period(int year) => $"1 July {year - 1} to 30 June {year}";

        /// <summary>A one-page PDF showing the given lines of text.</summary>
        public static byte[] Pdf(params string[] lines)
        {
            var text = new StringBuilder("BT /F1 12 Tf 16 TL 72 770 Td");
            foreach (var line in lines)
            {
                text.Append(" (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*");
            }
            text.Append(" ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Length {Encoding.Latin1.GetByteCount(text.ToString())} >>\nstream\n{text}\nendstream",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }
    }
}
