using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace FundApi
{
    /// <summary>
    /// Claims sent in with photos of their receipts: each is kept with its files and reference, and
    /// shows in the claims history as pending.
    /// </summary>
    public class AddClaimEndpoints : IEndpoints
    {
        public record UploadedFile(string FileName, bool IsPdf, string ContentBase64);

        public record ClaimSubmission(int PersonId, bool? IsThirdPartyClaim, string Reference, bool SendEmail, string EmailAddress, List<UploadedFile> Files);

        /// <summary>Why these files can't be taken, or null: one to five files, each with a name and content.</summary>
        public static string FileProblem(List<UploadedFile> files)
        {
            if (files is null || files.Count == 0)
                return "Please attach at least one file.";
            if (files.Count > 5)
                return "You can attach up to 5 files.";
            var unreadable = files.FirstOrDefault(file => string.IsNullOrWhiteSpace(file.FileName) || string.IsNullOrEmpty(file.ContentBase64)
                || !Convert.TryFromBase64String(file.ContentBase64, new byte[file.ContentBase64.Length], out _));
            return unreadable is null ? null : $"{unreadable.FileName} could not be read.";
        }

        /// <summary>Why the receipt can't be emailed as asked, or null.</summary>
        public static string EmailProblem(bool sendEmail, string emailAddress) =>
            sendEmail && !Regex.IsMatch(emailAddress?.Trim() ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? "Please enter a valid email address for your receipt." : null;

        public static JsonArray FilesNode(List<UploadedFile> files) =>
            JsonSerializer.SerializeToNode(files, FundStore.JsonOptions).AsArray();

        public static JsonArray ArrayOf(JsonObject membership, string name) =>
            membership[name] as JsonArray ?? (JsonArray)(membership[name] = new JsonArray());

        public void Map(WebApplication app)
        {
            app.MapPost("/api/claims/submissions", (HttpContext context, ClaimSubmission submission, FundStore store) => context.WithSession(session =>
            {
                var problem = FileProblem(submission.Files) ?? EmailProblem(submission.SendEmail, submission.EmailAddress);
                if (problem is not null)
                {
                    return FundStore.Error(problem);
                }
                lock (store.Lock)
                {
                    var membership = store.Memberships[session.MembershipId];
                    if (FundStore.PersonName(membership, submission.PersonId) is null)
                    {
                        return FundStore.Error("This person isn't on the membership.");
                    }
                    if (membership["benefitAccount"] is null)
                    {
                        return FundStore.Error("Please set up a benefit account before you claim, so we can pay your benefit.");
                    }
                    var submissions = ArrayOf(membership, "claimSubmissions");
                    var claimId = $"W{1001 + submissions.Count}";
                    var today = DateTime.Today.ToString("yyyy-MM-dd");
                    submissions.Add(new JsonObject
                    {
                        ["claimId"] = claimId,
                        ["personId"] = submission.PersonId,
                        ["dateSubmitted"] = today,
                        ["isThirdPartyClaim"] = submission.IsThirdPartyClaim,
                        ["reference"] = submission.Reference,
                        ["emailAddress"] = submission.SendEmail ? submission.EmailAddress.Trim() : null,
                        ["files"] = FilesNode(submission.Files),
                    });
                    ArrayOf(membership, "claims").Add(new JsonObject
                    {
                        ["claimId"] = claimId,
                        ["personId"] = submission.PersonId,
                        ["serviceDate"] = today,
                        ["claimType"] = "Anc",
                        ["effectiveType"] = 0,
                        ["status"] = 0,
                        ["claimStatusEffectiveDate"] = today,
                        ["claimStatusDescription"] = "Pending",
                        ["chargeAmount"] = 0,
                        ["benefitAmount"] = 0,
                        ["provider"] = new JsonObject { ["name"] = "Submitted online" },
                        ["service"] = new JsonObject { ["description"] = string.IsNullOrWhiteSpace(submission.Reference) ? "Online claim" : $"Online claim: {submission.Reference.Trim()}" },
                    });
                    return Results.Json(new { claimId, numberOfDays = (int?)store.Fund["claimProcessingDays"] ?? 5 }, FundStore.JsonOptions);
                }
            }));
        }
    }
}
