/*
 * Exercises the claims pages against the test store: searching another person's claims, narrowing
 * them by period, claim type and a custom date range, and opening a single claim. Page actions go
 * through On, so each element is found and acted on inside the renderer's dispatcher. Every check
 * after a submit waits with WaitForAssertion because the results arrive asynchronously.
 */
using System.Globalization;
using Bunit;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Claims;
using MvvmCross.Navigation;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class ClaimsTests
    {
        /// <summary>
        /// Longest time WaitForAssertion keeps retrying before it fails.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>Finds and acts on an element in one go on the renderer, so no render comes between.</summary>
        private static Task On<T>(IRenderedComponent<T> cut, string selector, Action<AngleSharp.Dom.IElement> act) where T : IComponent =>
            cut.InvokeAsync(() => act(cut.Find(selector)));

        /// <summary>
        /// Dates for the custom range fields, formatted with the invariant culture so the separator
        /// is always a slash; DaysAgo(200) is the date 200 days before today.
        /// </summary>
        private static string DaysAgo(int days) => DateTime.Today.AddDays(-days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        [Fact]
        public async Task AMemberSearchesAnotherPersonsClaimsAndOpensOne()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var claims = app.Context.Render<ClaimsPage>();
            // Signed in as person 201, the list first shows that person's Scale and clean claim.
            claims.WaitForAssertion(() => Assert.Contains("Scale and clean", claims.Markup), Wait);

            // The member drop-down is set by the displayed name; the search applies only once the
            // form is submitted.
            await On(claims, ".search__member-div select", e => e.Change("Chris Nguyen"));
            await On(claims, "form", e => e.Submit());

            claims.WaitForAssertion(() =>
            {
                Assert.Contains("Subsequent consultation", claims.Markup);
                Assert.Contains("Specialist surgery fee", claims.Markup);
                Assert.DoesNotContain("Scale and clean", claims.Markup);
            }, Wait);
            // Finding and clicking inside one InvokeAsync keeps both on the renderer; Single fails
            // if more than one claim link mentions the fee.
            await claims.InvokeAsync(() => claims.FindAll("a.claim-item").Single(cell => cell.TextContent.Contains("Specialist surgery fee")).Click());

            Assert.EndsWith("/claim", app.Get<NavigationManager>().Uri);
            var claim = app.Context.Render<ClaimPage>();
            // The benefit amount is compared with the element's whole text content exactly as
            // rendered.
            Assert.Equal("$310 .40", claim.Find(".claim-page__subtitle-benefit-amount").TextContent);
            Assert.Contains("Dr Priya Shah", claim.Markup);
            Assert.Contains("C2009", claim.Markup);
            Assert.Contains("$1,250.00", claim.Markup);
            Assert.Contains("5 Main St, Parramatta NSW 2150", claim.Markup);
        }

        [Fact]
        public async Task ThePersonClaimTypeAndDateRangeNarrowTheClaimsAndNoMatchShowsTheEmptyState()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 202);
            var claims = app.Context.Render<ClaimsPage>();
            claims.WaitForAssertion(() => Assert.Contains("Specialist surgery fee", claims.Markup), Wait);
            // Titles of the claims now listed, in page order, so the checks below also fix the
            // order of the results.
            string[] Shown() => claims.FindAll(".card-item__link").Select(link => link.TextContent.Trim()).ToArray();

            // Six months holds two claims; the specialist fee is older, drops out here, and
            // returns under twelve months.
            await On(claims, "input[id='6 months']", e => e.Click());
            await On(claims, "form", e => e.Submit());
            claims.WaitForAssertion(() => Assert.Equal(new[] { "Subsequent consultation", "Anaesthetist fee" }, Shown()), Wait);

            await On(claims, "input[id='12 months']", e => e.Click());
            // Twelve months limited to Medical leaves the anaesthetist and specialist fees.
            await On(claims, ".search__claimType-div select", e => e.Change("Medical"));
            await On(claims, "form", e => e.Submit());
            claims.WaitForAssertion(() => Assert.Equal(new[] { "Anaesthetist fee", "Specialist surgery fee" }, Shown()), Wait);

            await On(claims, "input#Custom", e => e.Click());
            // The range 260 to 200 days back leaves only the specialist fee, which places that
            // claim between those ages.
            await On(claims, ".search__date-from-div input", e => e.Change(DaysAgo(260)));
            await On(claims, ".search__date-to-div input", e => e.Change(DaysAgo(200)));
            await On(claims, "form", e => e.Submit());
            claims.WaitForAssertion(() => Assert.Equal(new[] { "Specialist surgery fee" }, Shown()), Wait);

            // The code has no check of its own on a from date after the to date: it matches nothing.
            await On(claims, ".search__date-from-div input", e => e.Change(DaysAgo(200)));
            await On(claims, ".search__date-to-div input", e => e.Change(DaysAgo(260)));
            await On(claims, "form", e => e.Submit());
            // The empty-state text from Resources shows and no claim links remain.
            claims.WaitForAssertion(() => Assert.Contains(Fusion.MobileHealthFund.Core.Resources.NoClaimsFilter, claims.Markup), Wait);
            Assert.Empty(Shown());
        }

        [Fact]
        public async Task AClaimShowsOnlyTheDetailsItHas()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            // All claims, fetched with no filter, so any of them can be opened by id.
            var all = await app.Get<IDataService>().GetClaims(null, null, null, null, default);
            async Task<IRenderedComponent<ClaimPage>> Open(string claimId)
            {
                // Opens a claim by navigating to ClaimViewModel with the claim as its parameter,
                // then renders the page.
                await app.Get<IMvxNavigationService>().Navigate<ClaimViewModel, Claim>(all.Single(c => c.ClaimId == claimId));
                return app.Context.Render<ClaimPage>();
            }

            var medical = await Open("C2009");
            Assert.Contains("Medicare benefit", medical.Markup);
            Assert.Contains("$642.35", medical.Markup);
            Assert.Contains("Service type", medical.Markup);
            // A medical claim shows its Medicare benefit and service type but no paid date.
            Assert.DoesNotContain("Paid date", medical.Markup);

            var beingAssessed = await Open("C2010");
            // A claim still being assessed has no benefit amount element and no paid date.
            Assert.Empty(beingAssessed.FindAll(".claim-page__subtitle-benefit-amount"));
            Assert.Equal("Being assessed", beingAssessed.Find(".claim-page__subtitle-status").TextContent);
            Assert.DoesNotContain("Medicare benefit", beingAssessed.Markup);
            Assert.DoesNotContain("Paid date", beingAssessed.Markup);

            var approved = await Open("C2008");
            Assert.Contains("Paid date", approved.Markup);
            // The approved claim's paid date is today, in the long weekday, day, month and year
            // form.
            Assert.Contains(DateTime.Today.ToString("dddd d MMMM yyyy"), approved.Markup);
            Assert.DoesNotContain("Assessment reason", approved.Markup);
        }
    }
}
