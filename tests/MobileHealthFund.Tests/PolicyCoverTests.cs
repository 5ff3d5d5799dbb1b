/*
 * Renders the membership pages for seeded members with bUnit and checks what they show: the
 * policy, the people covered, the cover and its search, the cover information dialog, and each
 * person's benefit limits. Pages load their data asynchronously, so markup checks sit inside
 * WaitForAssertion with a ten-second limit and are retried on each render. Some tests also read a
 * page's view model or NavigationHelper's static navigation stacks to see which view models were
 * pushed or opened.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Bunit;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Membership;
using MobileHealthFund.Web.Services;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class PolicyCoverTests
    {
        /// <summary>
        /// Renders the policy, members and cover pages one after another for member 20000002,
        /// waiting on each until its data has loaded.
        /// </summary>
        [Fact]
        public async Task TheMemberSeesTheirPolicyThePeopleCoveredAndWhatTheCoverIncludes()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var policy = app.Context.Render<PolicyPage>();
            policy.WaitForAssertion(() =>
            {
                Assert.Contains("20000002", policy.Markup);
                Assert.Contains("Family Silver Hospital and Extras", policy.Markup);
                Assert.Contains("$412.80 per fortnight", policy.Markup);
                Assert.Contains("Edit Product name", policy.Markup);
            }, TimeSpan.FromSeconds(10));

            var members = app.Context.Render<MembersPage>();
            members.WaitForAssertion(() =>
            {
                Assert.Contains("Chris Nguyen", members.Markup);
                Assert.Contains("Student dependant", members.Markup);
                Assert.Contains("Leo Nguyen", members.Markup);
            }, TimeSpan.FromSeconds(10));

            var cover = app.Context.Render<CoverPage>();
            cover.WaitForAssertion(() =>
            {
                Assert.Contains("Your Family Silver Hospital and Extras cover provides the following benefits.", cover.Markup);
                // The first accordion section title carries a count in brackets; six is expected
                // for this member's cover.
                Assert.Contains("(6)", cover.Find(".accordion__title").TextContent);
                Assert.Contains("Pregnancy and birth", cover.Markup);
            }, TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task CoverSearchShowsTheServicesMatchingTheTextAndNoneForNoMatch()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var cover = app.Context.Render<CoverPage>();
            // The search suggestions in the datalist show that the cover data has loaded before
            // any searching starts.
            cover.WaitForAssertion(() => Assert.Contains("Dental surgery", cover.Find("datalist").InnerHtml), TimeSpan.FromSeconds(10));
            // The view model is read directly, so each search's results can be checked without
            // parsing the markup.
            var viewModel = (CoverViewModel)cover.Instance.ViewModel;

            // A page re-renders as its view models load, so each step is retried until the page takes it.
            void Search(string text) => cover.WaitForAssertion(() =>
            {
                cover.Find("#search-div input").Input(text);
                cover.Find("#search-div form").Submit();
                Assert.Contains($"Keyword: {text}", cover.Markup);
            }, TimeSpan.FromSeconds(10));

            // "knee" matches a clinical category but no benefit limit, so the limits list is
            // empty.
            Search("knee");
            Assert.Equal(new[] { "Joint replacements" }, viewModel.IncludedClinicalCategories.Select(c => c.Name));
            Assert.Empty(viewModel.BenefitLimits);

            Search("dental");
            Assert.Equal(new[] { "Dental surgery" }, viewModel.IncludedClinicalCategories.Select(c => c.Name));
            Assert.Equal(new[] { "DEN" }, viewModel.BenefitLimits.Select(s => s.Code));

            // A term that matches nothing empties both lists and removes the earlier result from
            // the content area.
            Search("tattoo removal");
            Assert.Equal(0, viewModel.IncludedCount);
            Assert.Empty(viewModel.BenefitLimits);
            Assert.DoesNotContain("Joint replacements", cover.Find("#content-div").TextContent);

            // The click is retried until exactly one "Clear filters" button is present, because
            // Single throws when there are none or several.
            cover.WaitForAssertion(() => cover.FindAll("button").Single(b => b.TextContent.Contains("Clear filters")).Click());
            // Clearing restores the full lists: ten included categories and three benefit limits
            // for this member.
            cover.WaitForAssertion(() => Assert.Equal(10, viewModel.IncludedCount));
            Assert.Equal(3, viewModel.BenefitLimits.Count);
        }

        [Fact]
        public async Task TheCoverInfoDialogOpensAndCloses()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            // Dialogs opened from view models go through UserDialogs, so it is pointed at the
            // modal service behind the rendered host.
            UserDialogs.ModalService = app.Get<IModalService>();
            // The terms dialog was opened earlier, on the Start page: the cover dialog must still show its own text.
            NavigationHelper.SetCurrentModalViewModel(app.Get<Fusion.MobileHealthFund.Core.ViewModels.TermsAndConditionsViewModel>());
            // CascadingBlazoredModal wraps the cover page so that the dialog the page opens
            // renders into the same markup the test reads.
            var host = app.Context.Render<CascadingBlazoredModal>(parameters => parameters.AddChildContent<CoverPage>());
            // Clicked once the page and its search have loaded, so nothing re-renders under the click.
            host.WaitForAssertion(() =>
            {
                Assert.Contains("Dental surgery", host.Find("datalist").InnerHtml);
                Assert.Empty(host.FindAll(".content-card__loading-container"));
            }, TimeSpan.FromSeconds(10));

            host.Find("#whats-covered-button").Click();

            host.WaitForAssertion(() =>
            {
                Assert.Contains("What is and isn't covered", host.Find(".blazored-modal").TextContent);
                Assert.Contains("Restricted services are covered as a private patient", host.Find(".blazored-modal").TextContent);
            }, TimeSpan.FromSeconds(10));
            // While the dialog is open, its view model is on top of the modal navigation stack.
            Assert.IsType<CoverInfoViewModel>(NavigationHelper.ModalNavigationStack.Peek());

            host.Find(".blazored-modal-close").Click();
            // Closing removes the modal from the markup; the wait lets the close finish rendering.
            host.WaitForAssertion(() => Assert.Empty(host.FindAll(".blazored-modal")));
        }

        /// <summary>
        /// Opens a benefit for four people on member 20000002 and reads the remaining, used and
        /// limit amounts from each arc.
        /// </summary>
        [Fact]
        public async Task ABenefitShowsEachPersonsLimitUsedAndRemaining()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var benefits = app.Context.Render<BenefitsPage>();
            benefits.WaitForAssertion(() => Assert.Contains("Physiotherapy", benefits.Markup), TimeSpan.FromSeconds(10));

            // Selects a person, waits until that option is selected and loading has ended, opens
            // the named benefit, and returns the text of every arc joined with " | ". The stack
            // count taken before the click checks that exactly one page was pushed, and that
            // page's first limit must belong to the chosen person.
            string OpenBenefit(string personId, string speciality)
            {
                benefits.WaitForAssertion(() => benefits.Find("select").Change(personId));
                benefits.WaitForAssertion(() =>
                {
                    Assert.Equal(personId, benefits.Find("option[selected]").GetAttribute("value"));
                    Assert.Empty(benefits.FindAll(".content-card__loading-container"));
                }, TimeSpan.FromSeconds(10));
                var pages = NavigationHelper.MainNavigationStack.Count;
                benefits.FindAll("button").First(b => b.TextContent.Contains(speciality)).Click();
                benefits.WaitForAssertion(() => Assert.Equal(pages + 1, NavigationHelper.MainNavigationStack.Count));
                Assert.Equal(int.Parse(personId), Assert.IsType<BenefitViewModel>(NavigationHelper.MainNavigationStack.Last()).BenefitLimits.First().PersonId);
                var benefit = app.Context.Render<BenefitPage>();
                benefit.WaitForAssertion(() => Assert.Contains("product description", benefit.Markup), TimeSpan.FromSeconds(10));
                return string.Join(" | ", benefit.FindAll(".benefit-arc").Select(arc => arc.TextContent));
            }

            // Person 202 has used $80.00 of a $500.00 limit, leaving $420.00; person 201 has used
            // none of the same limit.
            Assert.Equal("Physiotherapy$420.00remaining ($80.00 used of $500.00)", OpenBenefit("202", "Physiotherapy"));
            Assert.Equal("Physiotherapy$500.00remaining ($0.00 used of $500.00)", OpenBenefit("201", "Physiotherapy"));
            Assert.Equal("Glasses and contacts$0.00remaining ($250.00 used of $250.00)", OpenBenefit("203", "Optical"));
            // A benefit with two limits shows two arcs, joined in page order.
            Assert.Equal("General dental$680.00remaining ($120.00 used of $800.00) | Major dental$1,500.00remaining ($0.00 used of $1,500.00)",
                OpenBenefit("204", "Dental"));
        }

        /// <summary>
        /// A member without extras cover gets the empty state on the benefits page instead of a
        /// list of limits.
        /// </summary>
        [Fact]
        public async Task AMemberWithNoExtrasCoverGetsTheEmptyBenefitsState()
        {
            using var app = new TestApp();
            // The seeded member has no way to receive a sign-in code; give them an email for this test.
            app.Store.Members.Single(member => member.Username == "30000003").Email = "jordan@example.com";
            await app.SignIn("30000003", "Outback#2026", 301);

            var benefits = app.Context.Render<BenefitsPage>();

            benefits.WaitForAssertion(() =>
            {
                Assert.Contains("You don't have extras cover", benefits.Find(".benefits-empty-limits").TextContent);
                Assert.Contains("Explore extras cover", benefits.Markup);
            }, TimeSpan.FromSeconds(10));
            // The view model reports the empty case through EmptyLimits.
            Assert.True(benefits.Instance.ViewModel.EmptyLimits);
        }
    }
}
