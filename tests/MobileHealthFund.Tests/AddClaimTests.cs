/*
 * End-to-end tests of the add-claim pages, from the intro through claim type, receipts, reference
 * and summary to submission. They also cover the steps that stop a claim: no receipt, terms not
 * agreed, and no benefit account. The tests sign in, render each page through bUnit and submit its
 * form. Navigation runs asynchronously, so Flow.Reach waits until the next view model is last on
 * NavigationHelper.MainNavigationStack before the test renders that page. Results are checked in
 * the markup, in app.Store.Memberships and through IDataService.
 */
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Microsoft.AspNetCore.Components.Forms;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.AddClaim;
using MvvmCross.Navigation;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class AddClaimTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task AMemberClaimsWithTwoReceiptsAndAReferenceAndFindsTheClaimInTheHistory()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var intro = app.Context.Render<IntroPage>();
            intro.WaitForAssertion(() => Assert.Contains(Resources.AddClaimIntoWeb, intro.Markup), Wait);
            intro.Find("form").Submit();
            // Submit starts navigation but does not finish it, so the test waits for the next view
            // model before rendering its page.
            await Flow.Reach<ClaimTypeViewModel>();
            var claimType = app.Context.Render<ClaimTypePage>();
            // Chooses the "no" option for a third-party claim, which is why the summary shows the
            // first-party type and the stored claim has isThirdPartyClaim false.
            claimType.Find("#third-party-claim_no").Click();
            claimType.Find("form").Submit();
            await Flow.Reach<ImagesViewModel>();
            var images = app.Context.Render<ImagesPage>();
            // Both files carry the same bytes and differ only in name and content type; the stored
            // submission keeps their names in upload order.
            images.FindComponent<InputFile>().UploadFiles(Flow.File("receipt-1.png", "image/png"), Flow.File("receipt-2.pdf", "application/pdf"));
            // Waits until one uploaded item is listed for each file before going on.
            images.WaitForAssertion(() => Assert.Equal(2, images.FindAll("li.upload__uploaded-item").Count), Wait);
            images.Find("form").Submit();
            await Flow.Reach<ReferenceEntryViewModel>();
            var reference = app.Context.Render<ReferenceEntryPage>();
            reference.Find("input").Input("Physio March");
            reference.Find("form").Submit();
            await Flow.Reach<SummaryViewModel>();
            var summary = app.Context.Render<SummaryPage>();
            Assert.Contains("20000002", summary.Markup);
            Assert.Contains(Resources.AddClaimTypeFirstPary, summary.Markup);
            summary.FindAll("input[type=checkbox]").Last().Change(true);
            summary.Find("form").Submit();

            summary.WaitForAssertion(() => Assert.Contains(string.Format(Resources.ClaimSubmittedText, 5), summary.Markup), Wait);
            Assert.Contains(string.Format(Resources.ClaimSubmittedReferenceText, "W1001"), summary.Markup);
            var sent = app.Store.Memberships["20000002"]["claimSubmissions"][0];
            Assert.Equal("Physio March", (string)sent["reference"]);
            Assert.Equal(new[] { "receipt-1.png", "receipt-2.pdf" }, sent["files"].AsArray().Select(file => (string)file["fileName"]));
            Assert.False((bool)sent["isThirdPartyClaim"]);
            // The new claim must be in the person's claim list exactly once, with status Pending
            // and today's service date.
            var claim = Assert.Single(await app.Get<IDataService>().GetClaims(201, null, null, null, default), c => c.ClaimId == "W1001");
            Assert.Equal(ClaimStatus.Pending, claim.Status);
            Assert.Equal(DateTime.Today, claim.ServiceDate);
        }

        [Fact]
        public async Task NextNeedsAReceiptAndSubmitNeedsTheTermsAgreedTo()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            // Builds the claim model here and navigates straight to the images step, skipping the
            // intro and claim-type pages.
            var claim = new AddClaimModel { MembershipIdString = "20000002", PersonId = 201 };
            await app.Get<IMvxNavigationService>().Navigate<ImagesViewModel, AddClaimModel>(claim);

            var images = app.Context.Render<ImagesPage>();
            images.Find("form").Submit();

            images.WaitForAssertion(() => Assert.Contains(Resources.AddClaimNoImagesMessage, images.Markup), Wait);
            // After the failed Next, the images view model is still last on the stack, so no
            // navigation happened.
            Assert.IsType<ImagesViewModel>(NavigationHelper.MainNavigationStack.Last());

            // Adds a receipt to the same model object, so the summary step sees it without going
            // through the images page.
            claim.Images.Add(new FileModel { FileName = "receipt.png", Stream = new MemoryStream(new byte[] { 1, 2, 3 }) });
            await app.Get<IMvxNavigationService>().Navigate<SummaryViewModel, AddClaimModel>(claim);
            var summary = app.Context.Render<SummaryPage>();
            summary.Find("form").Submit();

            summary.WaitForAssertion(() => Assert.Contains(Resources.AddClaimAcceptTermsMessage, summary.Markup), Wait);
            // A submit without agreeing to the terms stores no claimSubmissions node.
            Assert.Null(app.Store.Memberships["20000002"]["claimSubmissions"]);
        }

        [Fact]
        public async Task APolicyHolderWithNoBenefitAccountSetsOneUpBeforeTheClaimGoesOn()
        {
            using var app = new TestApp();
            // This membership starts with no benefit account (checked below), so the intro leads
            // to the benefit-account step and not to claim type.
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var intro = app.Context.Render<IntroPage>();
            intro.WaitForAssertion(() => Assert.Contains(Resources.AddClaimIntoWeb, intro.Markup), Wait);
            intro.Find("form").Submit();
            await Flow.Reach<ClaimUpdateBenefitAccountViewModel>();

            var account = app.Context.Render<ClaimUpdateBenefitAccountPage>();
            account.WaitForAssertion(() => Assert.Contains(Resources.MakeTheSameAsMyContributionAccount, account.Markup), Wait);
            // An empty form fails all three bank-detail rules; the flow stays on this step and
            // stores nothing.
            account.Find("form").Submit();

            account.WaitForAssertion(() =>
            {
                Assert.Contains(Resources.DDAccountNameInvalid, account.Markup);
                Assert.Contains(Resources.DDAccountBsbInvalid, account.Markup);
                Assert.Contains(Resources.DDAccountNumberInvalid, account.Markup);
            }, Wait);
            Assert.IsType<ClaimUpdateBenefitAccountViewModel>(NavigationHelper.MainNavigationStack.Last());
            Assert.Null(app.Store.Memberships["10000001"]["benefitAccount"]);

            // Copies the contribution account into the form; its BSB brings up the branch shown.
            account.FindAll("button").First(button => button.TextContent.Contains(Resources.MakeTheSameAsMyContributionAccount)).Click();
            account.WaitForAssertion(() => Assert.Contains("Commonwealth Bank, Sydney", account.Markup), Wait);
            account.Find("form").Submit();

            // Once the account is saved, the flow goes on to claim type with the signed-in person
            // still on the model.
            var claimType = await Flow.Reach<ClaimTypeViewModel>();
            Assert.Equal(101, claimType.Model.PersonId);
            Assert.Equal("12345678", (string)app.Store.Memberships["10000001"]["benefitAccount"]["bankAccount"]["accountNumber"]);
        }

        [Fact]
        public async Task WithNoBenefitAccountSomeoneOtherThanThePolicyHolderIsToldOnlyTheyCanAddOne()
        {
            using var app = new TestApp();
            // Takes the benefit account out of the store before signing in, and then signs in as a
            // person other than 201.
            app.Store.Memberships["20000002"].Remove("benefitAccount");
            await app.SignIn("20000002", "Harbour#2026", 202);

            var intro = app.Context.Render<IntroPage>();
            intro.WaitForAssertion(() => Assert.Contains(Resources.AddClaimNoBenefitAccountNotPolicyHolderTitle, intro.Markup), Wait);
            Assert.Contains("Sam Nguyen", intro.Markup);
            // With no submit button, this person cannot go on with the claim.
            Assert.Empty(intro.FindAll("button[type=submit]"));
        }
    }

    /// <summary>Steps through the flows the tests drive.</summary>
    internal static class Flow
    {
        /// <summary>Waits for navigation to reach a page of this view model, and gives the view model.</summary>
        public static async Task<TViewModel> Reach<TViewModel>()
        {
            // Polls up to 200 times, at least 50 ms apart, so it gives up after about ten seconds,
            // the same as Wait.
            for (var tries = 0; tries < 200 && NavigationHelper.MainNavigationStack.LastOrDefault() is not TViewModel; tries++)
            {
                await Task.Delay(50);
            }
            // If the view model never arrived, this fails and reports whatever is last on the
            // stack, or null when the stack is empty.
            return Assert.IsType<TViewModel>(NavigationHelper.MainNavigationStack.LastOrDefault());
        }

        /// <summary>
        /// Each file gets the same fixed six bytes; the name and content type are all a test
        /// changes, and the last-modified time is left null.
        /// </summary>
        public static InputFileContent File(string name, string contentType) =>
            InputFileContent.CreateFromBinary(new byte[] { 37, 80, 68, 70, 45, 49 }, name, null, contentType);
    }
}
