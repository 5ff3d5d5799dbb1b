using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>The kinds of document the fund takes, and the documents members send, kept with their files.</summary>
    public class SubmitDocumentEndpoints : IEndpoints
    {
        public record DocumentSubmission(string DocumentType, string Reference, bool SendEmail, string EmailAddress, List<AddClaimEndpoints.UploadedFile> Files);

        public void Map(WebApplication app)
        {
            app.MapGet("/api/documents/types", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return Results.Json(store.Fund["documentTypes"]?.DeepClone() ?? new JsonArray(), FundStore.JsonOptions);
                }
            }));

            app.MapPost("/api/documents", (HttpContext context, DocumentSubmission submission, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var type = (store.Fund["documentTypes"]?.AsArray() ?? new JsonArray())
                        .FirstOrDefault(t => string.Equals((string)t["name"], submission.DocumentType, StringComparison.OrdinalIgnoreCase));
                    if (type is null)
                    {
                        return FundStore.Error("Please choose the type of document.");
                    }
                    if (type["isReferenceRequired"]?.GetValue<bool>() == true && string.IsNullOrWhiteSpace(submission.Reference))
                    {
                        return FundStore.Error($"Please enter the reference for your {((string)type["name"]).ToLowerInvariant()}.");
                    }
                    var problem = AddClaimEndpoints.FileProblem(submission.Files) ?? AddClaimEndpoints.EmailProblem(submission.SendEmail, submission.EmailAddress);
                    if (problem is not null)
                    {
                        return FundStore.Error(problem);
                    }
                    var documents = AddClaimEndpoints.ArrayOf(store.Memberships[session.MembershipId], "documents");
                    var documentId = $"D{1001 + documents.Count}";
                    documents.Add(new JsonObject
                    {
                        ["documentId"] = documentId,
                        ["documentType"] = (string)type["name"],
                        ["reference"] = submission.Reference,
                        ["dateSubmitted"] = DateTime.Today.ToString("yyyy-MM-dd"),
                        ["emailAddress"] = submission.SendEmail ? submission.EmailAddress.Trim() : null,
                        ["files"] = AddClaimEndpoints.FilesNode(submission.Files),
                    });
                    return Results.Json(new { documentId }, FundStore.JsonOptions);
                }
            }));
        }
    }
}
