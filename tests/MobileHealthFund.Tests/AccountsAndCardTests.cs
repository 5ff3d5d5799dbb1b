/*
 * End-to-end page tests for a member's bank accounts, contribution frequency and membership card
 * requests. Each test signs in to its own TestApp and renders Blazor pages through bUnit. It finds
 * fields by their label text, types or ticks, submits, and then waits for the result in the markup
 * or in app.Store.Memberships, whose JSON nodes hold what the app saved. Some flows move on by
 * navigation, so the test waits with Flow.Reach until the expected view model is last on
 * NavigationHelper.MainNavigationStack before it renders that page.
 */
using AngleSharp.Dom;
using Blazored.Modal.Services;
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Pages.Membership;
using MvvmCross.Navigation;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class AccountsAndCardTests
    {
        /// <summary>
        /// Upper bound for each WaitForAssertion, which re-runs the assertion after each render
        /// until it passes or this time runs out; page data arrives after the first render, so
        /// plain asserts would run too early.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task AMemberUpdatesTheContributionAccountAndFrequencyAndTheBenefitAccount()
        {
            // The using disposes the app when the test ends, whether the test passes or fails.
            using var app = new TestApp();
            // The arguments are the membership number, the password and the person id to act as.
            await app.SignIn("20000002", "Harbour#2026", 201);
            // A static property, so the value stays set after this test; it is set before any page
            // renders so the pages' dialogs go through this app's modal service.
            MobileHealthFund.Web.Services.UserDialogs.ModalService = app.Get<IModalService>();
            // The test keeps this node and reads it again after the frequency save, so it expects
            // that save to change this same node rather than put a new one in its place.
            var plan = app.Store.Memberships["20000002"]["plan"];

            var contribution = app.Context.Render<UpdateContributionAccountPage>();
            // Waits until the stored account name shows before typing, so the inputs go into a
            // page that has finished loading.
            contribution.WaitForAssertion(() => Assert.Equal("Sam Nguyen", Field(contribution, Resources.DDAccountName).GetAttribute("value")), Wait);
            Field(contribution, Resources.DDAccountName).Input("Sam T Nguyen");
            // The BSB is typed as six plain digits; the store later holds it as "013-006", with a
            // dash after the third digit.
            Field(contribution, Resources.DDAccountBsb).Input("013006");
            Field(contribution, Resources.DDAccountNumber).Input("11223344");
            // The branch line comes from the BSB just typed, not from a submit.
            contribution.WaitForAssertion(() => Assert.Contains("ANZ, Melbourne", contribution.Markup), Wait);
            contribution.Find("a.font-subheadline").Click();
            // Ticks only the last checkbox on the page.
            contribution.FindAll("input[type=checkbox]").Last().Change(true);
            contribution.Find("form").Submit();
            // The save is asynchronous, so the test waits until the dashed BSB reaches the store.
            contribution.WaitForAssertion(() => Assert.Equal("013-006", (string)app.Store.Memberships["20000002"]["contributionAccount"]["bankAccount"]["bsb"]), Wait);

            // Navigates through the app's navigation service before rendering PolicyPage, so a
            // PolicyViewModel is on the navigation stack when the page renders.
            await app.Get<IMvxNavigationService>().Navigate<PolicyViewModel>();
            var policy = app.Context.Render<PolicyPage>();
            policy.WaitForAssertion(() => Assert.Contains("$412.80 per fortnight", policy.Markup), Wait);
            policy.Find("button[aria-label='Edit Premium']").Click();
            // Removes every component rendered so far before the frequency page renders, so
            // leftover pages cannot act on what follows.
            await app.Context.DisposeComponentsAsync();
            var frequency = app.Context.Render<UpdateContributionFrequencyPage>();
            frequency.WaitForAssertion(() => Assert.Contains("Your payments will be $412.80", frequency.Markup), Wait);
            frequency.Find("select").Change(Resources.FrequencyMonthly);
            // The monthly figure is the fortnightly one spread over a year: 412.80 × 26 =
            // 10,732.80, and 10,732.80 ÷ 12 = 894.40.
            frequency.WaitForAssertion(() => Assert.Contains("Your payments will be $894.40", frequency.Markup), Wait);
            frequency.Find("form").Submit();
            frequency.WaitForAssertion(() => Assert.Equal("M", (string)plan["contributionFrequency"]), Wait);
            var nextDue = DateTime.Today.AddDays(-7).AddMonths(1);
            Assert.Equal(nextDue.ToString("yyyy-MM-dd"), (string)plan["dateNextContribution"]);
            // Saved, the app goes back to Policy details, which shows the new premium.
            await app.Context.DisposeComponentsAsync();
            // PolicyPage is rendered again after the components are disposed, so it shows the
            // premium as saved, not as it was.
            policy = app.Context.Render<PolicyPage>();
            policy.WaitForAssertion(() => Assert.Contains("$894.40 per month", policy.Markup), Wait);

            // This page shows the name and BSB from the first save together with the premium and
            // due date from the frequency save.
            var account = app.Context.Render<ContributionAccountPage>();
            account.WaitForAssertion(() =>
            {
                Assert.Contains("Sam T Nguyen", account.Markup);
                Assert.Contains("013-006", account.Markup);
                Assert.Contains("$894.40 per month", account.Markup);
                // "d MMMM yyyy" writes the month name in the current culture, so this check
                // depends on the culture the tests run under.
                Assert.Contains(nextDue.ToString("d MMMM yyyy"), account.Markup);
            }, Wait);

            var benefit = app.Context.Render<UpdateBenefitAccountPage>();
            benefit.WaitForAssertion(() => Assert.Contains("NAB, Parramatta", benefit.Markup), Wait);
            Field(benefit, Resources.DDAccountNumber).Input("99887766");
            benefit.Find("form").Submit();
            benefit.WaitForAssertion(() => Assert.Equal("99887766", (string)app.Store.Memberships["20000002"]["benefitAccount"]["bankAccount"]["accountNumber"]), Wait);
            var benefitAccount = app.Context.Render<BenefitAccountPage>();
            benefitAccount.WaitForAssertion(() => Assert.Contains("99887766", benefitAccount.Markup), Wait);
        }

        [Fact]
        public async Task BankDetailsAreCheckedAndAKnownBsbShowsItsBranch()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            // The second and third tests start from the stored benefit account again, because each
            // signs in to a new TestApp.
            var benefit = app.Context.Render<UpdateBenefitAccountPage>();
            benefit.WaitForAssertion(() => Assert.Contains("NAB, Parramatta", benefit.Markup), Wait);

            // Each field gets a value its rule rejects.
            Field(benefit, Resources.DDAccountName).Input("Sam 2");
            Field(benefit, Resources.DDAccountBsb).Input("12-345");
            Field(benefit, Resources.DDAccountNumber).Input("12ab");
            benefit.Find("form").Submit();

            // These checks run right after Submit, with no wait, so the messages must appear in
            // the same render.
            Assert.Contains(Resources.DDAccountNameInvalid, benefit.Markup);
            Assert.Contains(Resources.DDAccountBsbInvalid, benefit.Markup);
            Assert.Contains(Resources.DDAccountNumberInvalid, benefit.Markup);
            // A rejected submit leaves the stored account number as it was.
            Assert.Equal("55512345", (string)app.Store.Memberships["20000002"]["benefitAccount"]["bankAccount"]["accountNumber"]);
            // A valid BSB alone brings up its branch, with no submit.
            Field(benefit, Resources.DDAccountBsb).Input("062000");
            benefit.WaitForAssertion(() => Assert.Contains("Commonwealth Bank, Sydney", benefit.Markup), Wait);
        }

        [Fact]
        public async Task SameAsContributionAccountCopiesItIntoTheBenefitAccount()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var benefit = app.Context.Render<UpdateBenefitAccountPage>();
            benefit.WaitForAssertion(() => Assert.Contains(Resources.MakeTheSameAsMyContributionAccount, benefit.Markup), Wait);

            // The button is found by its text, since no selector is used for it.
            benefit.FindAll("button").First(button => button.TextContent.Contains(Resources.MakeTheSameAsMyContributionAccount)).Click();
            benefit.WaitForAssertion(() => Assert.Contains("Westpac, Sydney", benefit.Markup), Wait);
            benefit.Find("form").Submit();

            var membership = app.Store.Memberships["20000002"];
            // Compares the two accounts as serialized JSON, so every property has to match, and in
            // the same order.
            benefit.WaitForAssertion(() => Assert.Equal(membership["contributionAccount"]["bankAccount"].ToJsonString(), membership["benefitAccount"]["bankAccount"].ToJsonString()), Wait);
        }

        [Fact]
        public async Task ACardRequestForTwoPeopleReachesSuccessAndIsRecorded()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var request = app.Context.Render<RequestCardPage>();
            request.WaitForAssertion(() => Assert.Contains("Mia Nguyen", request.Markup), Wait);
            // CheckBox matches a label that contains the name, where Field needs the trimmed label
            // to equal it exactly.
            CheckBox(request, "Sam Nguyen").Change(true);
            CheckBox(request, "Mia Nguyen").Change(true);
            request.Find("form").Submit();
            await Flow.Reach<RequestCardSummaryViewModel>();
            var summary = app.Context.Render<RequestCardSummaryPage>();
            summary.WaitForAssertion(() => Assert.Contains("14 Harbour View Rd", summary.Markup), Wait);
            // Both chosen names appear in the markup, joined by a line break in this order.
            Assert.Contains("Sam Nguyen <br/>Mia Nguyen", summary.Markup);
            summary.Find("form").Submit();
            await Flow.Reach<RequestCardSuccessViewModel>();

            var success = app.Context.Render<RequestCardSuccessPage>();
            Assert.Contains(Resources.YourMembershipCardOrderHasBeenPlaced, success.Markup);
            var recorded = app.Store.Memberships["20000002"]["cardRequests"][0];
            // The recorded request lists the two person ids in this order, taken as numbers from
            // the JSON array.
            Assert.Equal(new[] { 201, 203 }, recorded["personIds"].AsArray().Select(id => (int)id));
            Assert.Equal("Mosman", (string)recorded["postalAddress"]["suburb"]);
        }

        [Fact]
        public async Task ACardRequestNeedsSomeoneChosen()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var request = app.Context.Render<RequestCardPage>();
            request.WaitForAssertion(() => Assert.Contains("Mia Nguyen", request.Markup), Wait);
            // Submits with no one ticked.
            request.Find("form").Submit();

            request.WaitForAssertion(() => Assert.Contains(Resources.RequestCardNoPersonChosen, request.Markup), Wait);
            // LastOrDefault gives null when the stack is empty, where Last would throw.
            Assert.IsNotType<RequestCardSummaryViewModel>(MobileHealthFund.Web.Helpers.NavigationHelper.MainNavigationStack.LastOrDefault());
            // A refused request writes no cardRequests node at all.
            Assert.Null(app.Store.Memberships["20000002"]["cardRequests"]);
        }

        /// <summary>The text field with this label.</summary>
        private static IElement Field<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
            page.Find($"input[id='{page.FindAll("label").First(l => l.TextContent.Trim() == label).GetAttribute("for")}']");

        private static IElement CheckBox<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
            page.Find($"input[id='{page.FindAll("label").First(l => l.TextContent.Contains(label)).GetAttribute("for")}']");
    }
}
