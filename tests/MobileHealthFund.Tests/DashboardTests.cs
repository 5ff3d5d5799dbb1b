/*
 * Checks the dashboard and main menu after sign-in: the home page's policy, claims, benefits and
 * messages, sign-out, the route each menu entry opens, and which entries a non-holder or a
 * suspended membership gets. Where a test needs a different state, the store is edited before
 * sign-in. Rendered pages are checked with WaitForAssertion since their data loads asynchronously.
 */
using System.Text.Json.Nodes;
using Bunit;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class DashboardTests
    {
        [Fact]
        public async Task TheDashboardShowsTheMembersPolicyClaimsBenefitsAndMessages()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);

            // Root is the home page; its sections load asynchronously, so all of them are awaited
            // together for up to ten seconds.
            var home = app.Context.Render<Root>();

            home.WaitForAssertion(() =>
            {
                Assert.Contains("Gold Hospital and Top Extras", home.Markup);
                Assert.Contains("$182.35 per fortnight", home.Markup);
                Assert.Contains("Harbourside Dental", home.Markup);
                Assert.Contains("$680.00", home.Markup);
                Assert.Contains("Your claim has been paid", home.Markup);
            }, TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task SignOutEndsTheSessionHereAndAtTheApi()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var menuViewModel = app.Get<MenuViewModel>();
            // The menu view model is initialized first and then passed in as the component's
            // parameter.
            await menuViewModel.Initialize();

            var menu = app.Context.Render<Menu>(parameters => parameters.Add(p => p.ViewModel, menuViewModel));
            menu.Find("#main-menu__sign-out-button").Click();

            // Sign-out must clear the session in the store and return to the base URI; afterwards
            // the app is not authenticated and holds no token.
            menu.WaitForAssertion(() =>
            {
                Assert.Empty(app.Store.Sessions);
                Assert.Equal(app.Get<NavigationManager>().BaseUri, app.Get<NavigationManager>().Uri);
            }, TimeSpan.FromSeconds(10));
            Assert.False(app.Get<IAuthenticationHelper>().IsAuthenticated);
            Assert.Null(await app.Get<IUserSettings>().GetToken());
        }

        [Fact]
        public async Task EveryMenuEntryOpensItsPagesRoute()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var menu = app.Get<MenuViewModel>();
            var navigation = app.Get<NavigationManager>();
            // Route, relative to the base URI, that each page-opening menu entry must reach.
            var expected = new Dictionary<MenuItemType, string>
            {
                [MenuItemType.ViewPolicy] = "membership/policy",
                [MenuItemType.ViewMembers] = "membership/members",
                [MenuItemType.ChangeCover] = "membership/cover",
                [MenuItemType.Benefits] = "benefits",
                [MenuItemType.EditContactDetails] = "membership/contactdetails",
                [MenuItemType.CommunicationsPreferences] = "membership/commsprefs",
                [MenuItemType.RequestCard] = "membership/requestcard",
                [MenuItemType.ContributionAccounts] = "membership/contributionaccount",
                [MenuItemType.BenefitAccount] = "membership/benefitaccount",
                [MenuItemType.RebateDeclaration] = "rebatedeclaration/details",
                [MenuItemType.TaxStatements] = "taxstatements",
                [MenuItemType.Claims] = "claims",
                [MenuItemType.AddClaim] = "addclaim/intro",
                [MenuItemType.SubmitDocuments] = "submitdocument/documentselection",
                [MenuItemType.Inbox] = "inbox",
                [MenuItemType.Payment] = "payment/intro",
                [MenuItemType.ChangePassword] = "changepassword/currentpassword",
                [MenuItemType.HelpAndFaqs] = "help",
                [MenuItemType.Contact] = "contactusweb",
                [MenuItemType.BookAnAppointment] = "appointments/bookanappointment",
                [MenuItemType.Feedback] = "feedback/selection",
                [MenuItemType.TermsAndConditions] = "termsandconditionsalt",
            };

            // Entries with a sub-menu contribute their children instead of themselves; entries
            // without a view model type open no page and are left out.
            var leaves = menu.MenuItems.SelectMany(item => item.HasSubMenu ? item.MenuItems : new List<MenuItem> { item })
                .Where(item => item.ViewModelType != null).ToList();
            // Comparing the sorted types makes the menu's page entries and this table match
            // exactly, with none missing, extra or repeated.
            Assert.Equal(expected.Keys.OrderBy(k => k), leaves.Select(item => item.Type).OrderBy(k => k));
            foreach (var item in leaves)
            {
                // Each entry is opened through the menu's own command, and the URI is checked
                // straight after.
                await menu.ShowDetailViewCommand.ExecuteAsync(item.ViewModelType);
                Assert.Equal(navigation.BaseUri + expected[item.Type], navigation.Uri);
            }
        }

        [Fact]
        public async Task AMemberWhoIsNotThePolicyHolderDoesNotSeeThePolicyHoldersMoneyMatters()
        {
            using var app = new TestApp();
            // Person 202 on membership 20000002 is not the policy holder.
            await app.SignIn("20000002", "Harbour#2026", 202);
            var menu = app.Get<MenuViewModel>();

            await menu.Initialize();

            // Append adds each top entry to its own children, so parents and sub-entries are
            // checked alike.
            var visible = menu.MenuItems.SelectMany(item => item.MenuItems.Append(item)).Where(item => item.IsVisible).Select(item => item.Type).ToList();
            Assert.DoesNotContain(MenuItemType.Payment, visible);
            Assert.DoesNotContain(MenuItemType.ContributionAccounts, visible);
            Assert.DoesNotContain(MenuItemType.TaxStatements, visible);
            Assert.Contains(MenuItemType.Claims, visible);
            Assert.Contains(MenuItemType.ViewPolicy, visible);
        }

        [Fact]
        public async Task ASuspendedMembershipShowsItsBannerAndCantStartAClaim()
        {
            using var app = new TestApp();
            // The suspension flag is set in the store before sign-in, so the session starts out
            // suspended.
            app.Store.Memberships["10000001"]["isSuspended"] = true;
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var menu = app.Get<MenuViewModel>();

            await menu.Initialize();
            var home = app.Context.Render<Root>();

            var addClaim = menu.MenuItems.Single(item => item.Type == MenuItemType.AddClaim);
            // Starting a claim is disabled with the suspended message, while payment stays
            // enabled.
            Assert.False(addClaim.IsEnabled);
            Assert.Equal(Fusion.MobileHealthFund.Core.Resources.MenuItemUnavailableWhileSuspended, addClaim.InformationalMessage);
            Assert.True(menu.MenuItems.Single(item => item.Type == MenuItemType.Payment).IsEnabled);
            home.WaitForAssertion(() => Assert.Contains("membershipSuspended-banner", home.Markup), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task ChoosingAnotherPersonOnTheDashboardShowsTheirClaims()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var home = app.Context.Render<Root>();
            home.WaitForAssertion(() => Assert.Contains("Scale and clean", home.Markup), TimeSpan.FromSeconds(10));

            // Choosing person 204 reloads the claims for that person and stores 204 as the current
            // person id.
            home.Find("select").Change("204");

            home.WaitForAssertion(() =>
            {
                Assert.Contains("Periodic oral examination", home.Markup);
                Assert.DoesNotContain("Scale and clean", home.Markup);
            }, TimeSpan.FromSeconds(10));
            Assert.Equal(204, await app.Get<IUserSettings>().GetPersonId());
        }
    }
}
