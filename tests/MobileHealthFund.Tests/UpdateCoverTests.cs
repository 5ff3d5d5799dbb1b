/*
 * Drives the membership update-cover flow through bUnit against a TestApp with a signed-in member.
 * Each check looks at both the rendered markup and the view model on top of
 * NavigationHelper.MainNavigationStack. Pages are rendered one after another, each only once the
 * stack shows the view model that page expects. Start and Choose work through the rendered forms
 * and buttons, while OfferFor and the last two facts drive view models directly to skip pages.
 * Some facts also read or change app.Store to check what was saved or to alter fund data mid-flow.
 */
using Bunit;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Membership;
using MobileHealthFund.Web.Pages.Membership.UpdateCover;
using Xunit;

namespace MobileHealthFund.Tests
{
    /// <summary>
    /// Each fact builds its own TestApp inside a using, so the store, sign-in and navigation it
    /// sets up end with that fact.
    /// </summary>
    public class UpdateCoverTests
    {
        /// <summary>
        /// Assert.IsType needs the exact type, and Last throws on an empty stack; inside
        /// WaitForAssertion either failure is retried, so this also waits for navigation to reach
        /// T.
        /// </summary>
        private static T Current<T>() => Assert.IsType<T>(NavigationHelper.MainNavigationStack.Last());

        /// <summary>The change as the cover selection page hands it on, for the given kind of cover.</summary>
        private static ChangeCoverRequestHelper Start(TestApp app, string cover)
        {
            // The stub must be in place before the render and submit, because the page reads the
            // chosen cover through this interop call with the "radioCovers" argument.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioCovers").SetResult(cover);
            var selection = app.Context.Render<CoverSelectionPage>();
            // Waits for the cover options to appear in the markup, so the submit acts on the fully
            // rendered form.
            selection.WaitForAssertion(() => Assert.Contains("Hospital &amp; Extras", selection.Markup), TimeSpan.FromSeconds(10));
            selection.Find("form").Submit();
            // Events and renders queue on the renderer, so each step waits for the one before to land.
            selection.WaitForAssertion(() => Current<AboutYouViewModel>(), TimeSpan.FromSeconds(10));
            // The helper returned here is the one the submit put on the AboutYou view model; the
            // first fact does not use it.
            return Current<AboutYouViewModel>().ChangeCoverRequestHelper;
        }

        /// <summary>Clicks the card's Choose button until the card is chosen; a click may queue behind a render.</summary>
        private static void Choose<T>(IRenderedComponent<T> page, string product, Func<bool> chosen) where T : IComponent => page.WaitForAssertion(() =>
        {
            // Takes the first card in document order whose text contains the name, so "Silver
            // Hospital" would also match a "Family Silver Hospital" card placed earlier.
            var button = page.FindAll(".top_container").First(card => card.TextContent.Contains(product)).QuerySelector("button");
            // A retry after the choice has landed finds a relabelled button, so the click is not
            // repeated.
            if (button.TextContent.Trim() == "Choose")
            {
                button.Click();
            }
            // Success is judged by the view model's selected code, not by the markup.
            Assert.True(chosen());
        }, TimeSpan.FromSeconds(10));

        /// <summary>
        /// Skips the pages: each call prepares the AboutYou view model with a fresh combined-cover
        /// helper and sets the two answers. It then runs NextCommand and initialises the hospital
        /// view model that the command pushed. Calls share one app and stack, so Current returns
        /// the newest entry.
        /// </summary>
        private static async Task<ChooseHospitalCoverViewModel> OfferFor(TestApp app, bool hasHeldHospitalCover, int? incomeTier)
        {
            var aboutYou = app.Get<AboutYouViewModel>();
            aboutYou.Prepare(new ChangeCoverRequestHelper { SelectedCover = ChangeCoverType.Combined });
            aboutYou.HasHadHospitalCoverSince = hasHeldHospitalCover;
            aboutYou.IncomeTier = incomeTier;
            await aboutYou.NextCommand.ExecuteAsync();
            var choose = Current<ChooseHospitalCoverViewModel>();
            // No page renders this view model, so its offer is loaded by calling Initialize
            // directly.
            await choose.Initialize();
            return choose;
        }

        [Fact]
        public async Task AMemberSwitchesToAnotherHospitalAndExtrasProductAndThePolicyShowsIt()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            Start(app, "Combined");

            var aboutYou = app.Context.Render<AboutYouPage>();
            aboutYou.Find("input[id='111']").Change("Yes");
            // Declining the rebate is an answer of its own, so its option shows as chosen.
            aboutYou.WaitForAssertion(() => aboutYou.Find("input[id='16']").Change("4"));
            aboutYou.WaitForAssertion(() => Assert.True(aboutYou.Find("input[id='16']").HasAttribute("checked")));
            // Change runs inside the wait because the input may not exist until the previous
            // answer has re-rendered the form.
            aboutYou.WaitForAssertion(() => aboutYou.Find("input[id='12']").Change("0"));
            aboutYou.Find("form").Submit();
            aboutYou.WaitForAssertion(() => Current<ChooseHospitalCoverViewModel>());

            var hospital = app.Context.Render<ChooseHospitalCoverPage>();
            Choose(hospital, "Silver Hospital", () => Current<ChooseHospitalCoverViewModel>().ChangeCoverRequestHelper.SelectedHospitalCode == "SH500");
            // Single requires exactly one Next button; the click is retried until it renders and
            // navigation follows.
            hospital.WaitForAssertion(() => hospital.FindAll("button").Single(b => b.TextContent.Trim() == "Next").Click());
            hospital.WaitForAssertion(() => Current<ChooseExtrasCoverViewModel>());

            var extras = app.Context.Render<ChooseExtrasCoverPage>();
            Choose(extras, "Family Extras", () => Current<ChooseExtrasCoverViewModel>().ChangeCoverRequestHelper.SelectedExtrasCode == "FE");
            extras.WaitForAssertion(() => extras.FindAll("button").Single(b => b.TextContent.Trim() == "Next").Click());
            extras.WaitForAssertion(() => Current<EnterStartDateViewModel>());

            var startDate = app.Context.Render<EnterStartDatePage>();
            startDate.Find("form").Submit();
            startDate.WaitForAssertion(() => Current<UpdateCoverReviewViewModel>());

            var review = app.Context.Render<UpdateCoverReviewPage>();
            Assert.Contains("Silver Hospital", review.Markup);
            Assert.Contains("$54.73 per fortnight", review.Markup);
            // The checkbox is ticked before submitting, as the review form expects.
            review.Find("input[type=checkbox]").Change(true);
            review.Find("form").Submit();
            review.WaitForAssertion(() => Assert.Contains("Your cover has been updated", review.Markup), TimeSpan.FromSeconds(10));
            Assert.Contains("Silver Hospital and Family Extras", review.Markup);

            review.FindAll("button").Single(b => b.TextContent.Contains("Back to policy details")).Click();
            review.WaitForAssertion(() => Current<PolicyViewModel>());
            var policy = app.Context.Render<PolicyPage>();
            policy.WaitForAssertion(() =>
            {
                Assert.Contains("Your cover has been successfully updated.", policy.Markup);
                Assert.Contains("Silver Hospital and Family Extras", policy.Markup);
                Assert.Contains("$77.42 per fortnight", policy.Markup);
            }, TimeSpan.FromSeconds(10));
            // Reading the store confirms the change was saved, not just shown on screen.
            Assert.Equal("SH500", (string)app.Store.Memberships["10000001"]["cover"]["hospitalCode"]);
            Assert.Equal("FE", (string)app.Store.Memberships["10000001"]["cover"]["extrasCode"]);
        }

        [Fact]
        public async Task TheProductsOfferedArePricedForTheAnswersAboutYou()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);

            // Single throws if the group or the GH250 product is missing or duplicated, which
            // fails the assertion that uses it.
            decimal Gold(ChooseHospitalCoverViewModel choose) =>
                choose.HospitalGroups.Single(g => g.GroupName == "Gold Hospital").Products.Single(p => p.HospitalCode == "GH250").NetAmount;

            // Worked values: no cover held since gives 98.40, held with tier 0 gives 74.19, held
            // with tier 2 gives 90.33, and held with no tier gives 98.40 again, the same as never
            // having held cover.
            Assert.Equal(98.40m, Gold(await OfferFor(app, false, 0)));
            Assert.Equal(74.19m, Gold(await OfferFor(app, true, 0)));
            Assert.Equal(90.33m, Gold(await OfferFor(app, true, 2)));
            Assert.Equal(98.40m, Gold(await OfferFor(app, true, null)));
            var offer = await OfferFor(app, true, 0);
            // The family Silver group is left out of this member's offer.
            Assert.DoesNotContain(offer.HospitalGroups, g => g.GroupName == "Family Silver Hospital");
            // Extras prices come from the helper's Offer, not from the hospital groups.
            Assert.Equal(30.31m, offer.ChangeCoverRequestHelper.Offer.ExtrasProducts.Single(p => p.ExtrasCode == "TE").NetAmount);
        }

        [Fact]
        public async Task AStartDateOutsideTheAllowedRangeIsRefused()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var page = app.Context.Render<EnterStartDatePage>();

            // One day before today and one day past two months ahead are both refused.
            foreach (var date in new[] { DateTime.Today.AddDays(-1), DateTime.Today.AddMonths(2).AddDays(1) })
            {
                page.Find("input").Change(date.ToString("dd/MM/yyyy"));
                page.Find("form").Submit();

                page.WaitForAssertion(() => Assert.Contains("Please choose a start date between", page.Markup));
                // LastOrDefault lets an empty stack pass, since a refused date may leave nothing
                // pushed.
                Assert.IsNotType<UpdateCoverReviewViewModel>(NavigationHelper.MainNavigationStack.LastOrDefault());
            }

            // Exactly two months ahead is accepted, so the upper bound is inclusive.
            page.Find("input").Change(DateTime.Today.AddMonths(2).ToString("dd/MM/yyyy"));
            page.Find("form").Submit();
            page.WaitForAssertion(() => Current<UpdateCoverReviewViewModel>());
            // DateTime.Today has a midnight time, so the stored date must match to the day with no
            // time part.
            Assert.Equal(DateTime.Today.AddMonths(2), Current<UpdateCoverReviewViewModel>().ChangeCoverRequestHelper.EffectiveDate);
        }

        [Fact]
        public async Task DroppingHospitalCoverShowsItsLoadingWarning()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioCovers").SetResult("Extras");
            var selection = app.Context.Render<CoverSelectionPage>();
            selection.WaitForAssertion(() => Assert.Contains("Hospital &amp; Extras", selection.Markup), TimeSpan.FromSeconds(10));
            // Before the Extras option is clicked, the warning is absent.
            Assert.DoesNotContain("Lifetime Health Cover loading", selection.Markup);

            selection.WaitForAssertion(() =>
            {
                // The click is repeated inside the wait until the re-render shows the warning.
                selection.Find("input[id='Extras']").Click();
                Assert.Contains("Opting out of hospital cover means a Lifetime Health Cover loading", selection.Markup);
            }, TimeSpan.FromSeconds(10));

            selection.Find("form").Submit();
            selection.WaitForAssertion(() => Current<AboutYouViewModel>());
            var helper = Current<AboutYouViewModel>().ChangeCoverRequestHelper;
            // Choosing Extras only leaves the hospital code null.
            Assert.Null(helper.SelectedHospitalCode);
            // The extras choice and start date are set by hand to reach the review without
            // rendering those pages.
            helper.SelectedExtrasCode = "TE";
            helper.EffectiveDate = DateTime.Today;
            var review = app.Get<UpdateCoverReviewViewModel>();
            review.Prepare(helper);
            // The review is made the current view model before its page renders.
            NavigationHelper.SetCurrentViewModel(review);
            var page = app.Context.Render<UpdateCoverReviewPage>();
            Assert.Contains("Opting out of hospital cover means a Lifetime Health Cover loading", page.Markup);
        }

        [Fact]
        public async Task AChangeTheMemberApiRefusesGoesToTheErrorPage()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            // A hospital-only change built directly, without going through the earlier pages.
            var helper = new ChangeCoverRequestHelper { SelectedCover = ChangeCoverType.Hospital, SelectedHospitalCode = "SH500", EffectiveDate = DateTime.Today };
            var review = app.Get<UpdateCoverReviewViewModel>();
            review.Prepare(helper);
            NavigationHelper.SetCurrentViewModel(review);
            var page = app.Context.Render<UpdateCoverReviewPage>();
            // The fund stops offering the product while the member reviews the change.
            app.Store.Fund["hospitalGroups"].AsArray().Single(g => (string)g["groupId"] == "SILVER")["isActive"] = false;

            // The submit happens after the SILVER group has been turned off, so the member API
            // sees the product as not offered.
            page.Find("input[type=checkbox]").Change(true);
            page.Find("form").Submit();

            page.WaitForAssertion(() => Current<UpdateCoverErrorViewModel>(), TimeSpan.FromSeconds(10));
            // The browser address is checked as well as the stack, showing that real navigation
            // took place.
            Assert.EndsWith("membership/updatecover/updatecovererror", app.Get<NavigationManager>().Uri);
            var error = app.Context.Render<UpdateCoverErrorPage>();
            Assert.Contains("We couldn't update your cover", error.Markup);
            Assert.Contains("The cover you chose is no longer offered. Please choose another.", error.Markup);
            // The stored hospital code is still GH250, so the refused change saved nothing.
            Assert.Equal("GH250", (string)app.Store.Memberships["10000001"]["cover"]["hospitalCode"]);

            error.FindAll("button").Single(b => b.TextContent.Contains("Back to policy details")).Click();
            // Leaving the error page returns to the policy view model.
            error.WaitForAssertion(() => Current<PolicyViewModel>());
        }
    }
}
