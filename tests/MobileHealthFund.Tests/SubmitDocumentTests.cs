/*
 * Drives the submit-document flow, signed in as person 201 of membership 20000002: choose a
 * document type, read the intro, upload files, give a reference, check the summary and submit. One
 * test goes page by page. Another navigates the view models directly with a hand-built
 * DocumentSubmission to check each step's refusal. The third enters through a deep link that
 * already carries the reference. Outcomes are read from page markup, the navigation stack and the
 * documents the fund API stores under the membership.
 */
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Microsoft.AspNetCore.Components.Forms;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.SubmitDocument;
using MvvmCross.Navigation;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class SubmitDocumentTests
    {
        /// <summary>
        /// Shared timeout for every WaitForAssertion in these tests.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task AMemberSendsADocumentWithTwoFilesAndAReference()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            // The selection page reads the chosen document type through JS interop, so this result
            // decides which type is submitted.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioDocuments").SetResult("Clearance certificate");

            var selection = app.Context.Render<DocumentSelectionPage>();
            // Waits for the document types to load before the form is submitted.
            selection.WaitForAssertion(() => Assert.Contains("Clearance certificate", selection.Markup), Wait);
            selection.Find("form").Submit();
            await Flow.Reach<DocumentIntroViewModel>();
            app.Context.Render<DocumentIntroPage>().Find("form").Submit();
            await Flow.Reach<DocumentImagesViewModel>();
            var images = app.Context.Render<DocumentImagesPage>();
            // Uploads two files through the page's InputFile; each must show as an uploaded list
            // item before the form is submitted.
            images.FindComponent<InputFile>().UploadFiles(Flow.File("certificate-1.pdf", "application/pdf"), Flow.File("certificate-2.jpg", "image/jpeg"));
            images.WaitForAssertion(() => Assert.Equal(2, images.FindAll("li.upload__uploaded-item").Count), Wait);
            images.Find("form").Submit();
            await Flow.Reach<DocumentReferenceViewModel>();
            var reference = app.Context.Render<DocumentReferencePage>();
            reference.Find("input").Input("CC-778");
            reference.Find("form").Submit();
            await Flow.Reach<DocumentSummaryViewModel>();
            var summary = app.Context.Render<DocumentSummaryPage>();
            // The summary shows the email address it will use, the same one asserted as stored
            // below.
            summary.WaitForAssertion(() => Assert.Contains("sam.nguyen@example.com", summary.Markup), Wait);
            summary.Find("form").Submit();

            summary.WaitForAssertion(() => Assert.Contains(Resources.DocumentSubmittedText, summary.Markup), Wait);
            // The confirmation shows the reference D1001, formatted into the resource text.
            Assert.Contains(string.Format(Resources.DocumentSubmittedReferenceText, "D1001"), summary.Markup);
            // The first stored document under membership 20000002 holds the type, the typed
            // reference, the summary's email and both file names in upload order.
            var document = app.Store.Memberships["20000002"]["documents"][0];
            Assert.Equal("Clearance certificate", (string)document["documentType"]);
            Assert.Equal("CC-778", (string)document["reference"]);
            Assert.Equal("sam.nguyen@example.com", (string)document["emailAddress"]);
            Assert.Equal(new[] { "certificate-1.pdf", "certificate-2.jpg" }, document["files"].AsArray().Select(file => (string)file["fileName"]));
        }

        [Fact]
        public async Task EachStepNeedsItsPartBeforeGoingOn()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            // With an empty radio value nothing counts as chosen, so submitting must ask for an
            // option.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioDocuments").SetResult("");

            var selection = app.Context.Render<DocumentSelectionPage>();
            selection.WaitForAssertion(() => Assert.Contains("Clearance certificate", selection.Markup), Wait);
            selection.Find("form").Submit();
            selection.WaitForAssertion(() => Assert.Contains(Resources.PleaseSelectAnOption, selection.Markup), Wait);

            // The same submission, with a reference required, is handed to both later steps so
            // each can be tested without the earlier pages.
            var submission = new DocumentSubmission { DocumentType = new DocumentType { Name = "Clearance certificate", IsReferenceRequired = true } };
            await app.Get<IMvxNavigationService>().Navigate<DocumentImagesViewModel, DocumentSubmission>(submission);
            var images = app.Context.Render<DocumentImagesPage>();
            // Submitting without any uploaded file must show the no-files message.
            images.Find("form").Submit();
            images.WaitForAssertion(() => Assert.Contains(Resources.SubmitDocumentNoFilesMessage, images.Markup), Wait);

            await app.Get<IMvxNavigationService>().Navigate<DocumentReferenceViewModel, DocumentSubmission>(submission);
            var reference = app.Context.Render<DocumentReferencePage>();
            reference.Find("form").Submit();
            reference.WaitForAssertion(() => Assert.Contains(Resources.DocumentReferenceRequired, reference.Markup), Wait);
            // The reference step has not moved on: its view model is still last on the navigation
            // stack.
            Assert.IsType<DocumentReferenceViewModel>(NavigationHelper.MainNavigationStack.Last());
        }

        [Fact]
        public async Task ALinkWithAReferenceSkipsTheReferenceStep()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            // The deep link carries both the document type and the reference, and the flow opens
            // at the intro.
            await app.Get<IDeepLinkHelper>().NavigationToDeeplink(new ViewModelNavigationParameters
            {
                ViewModelType = typeof(DocumentIntroViewModel),
                Parameters = new Dictionary<string, string> { ["documenttype"] = "Proof of identity", ["reference"] = "ID-42" },
            });
            await Flow.Reach<DocumentIntroViewModel>();
            app.Context.Render<DocumentIntroPage>().Find("form").Submit();
            await Flow.Reach<DocumentImagesViewModel>();
            var images = app.Context.Render<DocumentImagesPage>();
            images.FindComponent<InputFile>().UploadFiles(Flow.File("passport.pdf", "application/pdf"));
            images.WaitForAssertion(() => Assert.Single(images.FindAll("li.upload__uploaded-item")), Wait);
            images.Find("form").Submit();

            // After the files the flow goes straight to the summary and skips the reference page,
            // and the linked reference is both shown and stored.
            await Flow.Reach<DocumentSummaryViewModel>();
            var summary = app.Context.Render<DocumentSummaryPage>();
            summary.WaitForAssertion(() => Assert.Contains("ID-42", summary.Markup), Wait);
            summary.Find("form").Submit();
            summary.WaitForAssertion(() => Assert.Contains(Resources.DocumentSubmittedText, summary.Markup), Wait);
            Assert.Equal("ID-42", (string)app.Store.Memberships["20000002"]["documents"][0]["reference"]);
        }
    }
}
