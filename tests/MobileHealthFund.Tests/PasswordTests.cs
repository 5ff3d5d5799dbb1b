/*
 * Covers the forgotten-password reset and the signed-in password change for membership 10000001
 * through rendered pages. It checks navigation URIs, codes recorded in app.Store.SentCodes and the
 * password held on the store's member. Verify fills the reset page's three inputs by position.
 * ResetUpToCode builds on Verify to reach code entry with a code sent by email, and
 * ResetUpToPassword enters that code to reach the new-password page. The success tests end by
 * showing the old password refused on the Start page and the new one accepted by app.SignIn, while
 * the refusal tests check the stored password is unchanged.
 */
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages;
using MobileHealthFund.Web.Pages.ChangePassword;
using MobileHealthFund.Web.Pages.ResetPassword;
using MobileHealthFund.Web.Pages.SignIn;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class PasswordTests
    {
        /// <summary>Fills in the reset page's membership ID, last name and birth date and goes on.</summary>
        private static IRenderedComponent<ResetPasswordPage> Verify(TestApp app, string membershipId, string lastName, string dateOfBirth)
        {
            var page = app.Context.Render<ResetPasswordPage>();
            // Inputs are taken by index: membership ID, last name, then birth date. The birth date
            // is set through a change event with day/month/year text instead of keystrokes.
            var inputs = page.FindAll("input");
            inputs[0].Input(membershipId);
            inputs[1].Input(lastName);
            inputs[2].Change(dateOfBirth);
            page.Find("form").Submit();
            return page;
        }

        /// <summary>Starts Alex's (10000001) reset from the Start page up to the code entry page, the code sent by email.</summary>
        private static void ResetUpToCode(TestApp app)
        {
            var navigation = app.Get<NavigationManager>();
            // The reset begins from the Start page's forgot-password link instead of a direct
            // navigation.
            app.Context.Render<Start>().Find("#forgotPassword").Click();
            Assert.EndsWith("/resetpassword/verification", navigation.Uri);

            var verification = Verify(app, "10000001", "Citizen", "14/03/1985");
            verification.WaitForAssertion(() => Assert.EndsWith("/resetpassword/selectcommunication", navigation.Uri), TimeSpan.FromSeconds(10));

            var select = app.Context.Render<ResetPasswordSelectCommunicationPage>();
            // The view model's list gives the email option's position, and that position as text
            // is what the radio returns.
            var communications = ((ResetPasswordSelectCommunicationViewModel)NavigationHelper.MainNavigationStack.Last()).Communications;
            // The email address is not shown on the selection page, yet the code is later sent to
            // it, as the last check shows.
            Assert.DoesNotContain("alex.citizen@example.com", select.Markup);
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioCommunication").SetResult(communications.IndexOf(communications.Single(c => c.Id == "email")).ToString());
            select.Find("form").Submit();
            select.WaitForAssertion(() => Assert.EndsWith("/resetpassword/codeentry", navigation.Uri), TimeSpan.FromSeconds(10));
            Assert.Equal("alex.citizen@example.com", app.Store.SentCodes.Last().Destination);
        }

        private static IRenderedComponent<ResetPasswordEnterPasswordPage> ResetUpToPassword(TestApp app)
        {
            ResetUpToCode(app);
            var entry = app.Context.Render<RegisterPasswordCodeEntryPage>();
            // LastSentCode is the code just sent by email.
            entry.Find("input").Input(app.LastSentCode);
            entry.Find("form").Submit();
            entry.WaitForAssertion(() => Assert.EndsWith("/resetpassword/submit", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
            return app.Context.Render<ResetPasswordEnterPasswordPage>();
        }

        [Fact]
        public async Task AMemberResetsTheirForgottenPasswordAndSignsInWithIt()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();

            var password = ResetUpToPassword(app);
            password.Find("input").Input("Sunrise#2027");
            password.Find("form").Submit();
            password.WaitForAssertion(() => Assert.EndsWith("/resetpassword/submitsuccess", navigation.Uri), TimeSpan.FromSeconds(10));

            app.Context.Render<ResetPasswordSubmitSuccess>().Find(".base-page__button button").Click();
            // Leaving the success page lands on the base URI, where the Start page is rendered
            // next.
            Assert.Equal(navigation.BaseUri, navigation.Uri);

            var start = app.Context.Render<Start>();
            start.Find("#username").Input("10000001");
            start.Find("#password").Input("Sunshine#2026");
            start.Find("#btnSignIn").Click();
            // The old password is refused before the new one signs in.
            start.WaitForAssertion(() => Assert.Contains("The membership ID or password you entered is incorrect.", start.Markup), TimeSpan.FromSeconds(10));
            await app.SignIn("10000001", "Sunrise#2027", 101);
            Assert.True(app.Get<IAuthenticationHelper>().IsAuthenticated);
        }

        [Fact]
        public void VerificationDetailsMatchingNoMemberAreRefusedAndNoContactDetailsLeadToNoCommunication()
        {
            using var app = new TestApp();

            // A birth date one day off fails the match. Membership 20000002 with its details is
            // refused the same way, and neither attempt sends a code.
            var page = Verify(app, "10000001", "Citizen", "15/03/1985");
            page.WaitForAssertion(() => Assert.Contains("match our records.", page.Markup), TimeSpan.FromSeconds(10));
            var unregistered = Verify(app, "20000002", "Nguyen", "20/05/1979");
            unregistered.WaitForAssertion(() => Assert.Contains("match our records.", unregistered.Markup), TimeSpan.FromSeconds(10));
            Assert.Empty(app.Store.SentCodes);

            var noContact = Verify(app, "30000003", "Blake", "30/06/1992");
            // A member with no contact details goes to the no-communication page instead of the
            // selection page.
            noContact.WaitForAssertion(() => Assert.EndsWith("/resetpassword/nocommunication", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void AWrongResetCodeLeadsToTheCodeErrorPage()
        {
            using var app = new TestApp();
            ResetUpToCode(app);

            var entry = app.Context.Render<RegisterPasswordCodeEntryPage>();
            // Picks a six-digit code that is certain to differ from the one sent.
            entry.Find("input").Input(app.LastSentCode == "000000" ? "111111" : "000000");
            entry.Find("form").Submit();

            entry.WaitForAssertion(() => Assert.EndsWith("/resetpassword/codeerror", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
            Assert.Contains("The code you entered is incorrect.", app.Context.Render<ResetPasswordCodeErrorPage>().Markup);
        }

        [Fact]
        public void ANewPasswordBreakingTheRulesIsRefused()
        {
            using var app = new TestApp();
            var password = ResetUpToPassword(app);
            Assert.Contains(Resources.PasswordRequirements, password.Markup);

            // This password lacks a capital and a symbol. The field error shows, the page stays
            // put and the stored password is unchanged.
            password.Find("input").Input("sunrise2027");
            password.Find("form").Submit();

            Assert.NotNull(password.Find(".text-field-group.error"));
            Assert.EndsWith("/resetpassword/submit", app.Get<NavigationManager>().Uri);
            Assert.Equal("Sunshine#2026", app.Store.FindMember("10000001").Password);
        }

        [Fact]
        public async Task ASignedInMemberChangesTheirPasswordAndTheOldOneThenFails()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();
            await app.SignIn("10000001", "Sunshine#2026", 101);

            var page = app.Context.Render<CurrentPasswordPage>();
            page.FindAll("input")[0].Input("Sunshine#2026");
            page.FindAll("input")[1].Input("Moonrise#2027");
            page.Find("form").Submit();
            page.WaitForAssertion(() => Assert.EndsWith("/changepassword/success", navigation.Uri), TimeSpan.FromSeconds(10));

            // ClickAsync waits for the handler, so sign-out has finished before IsAuthenticated is
            // read.
            await app.Context.Render<CurrentPasswordSuccessPage>().Find(".base-page__button button").ClickAsync(new());
            Assert.False(app.Get<IAuthenticationHelper>().IsAuthenticated);
            Assert.Equal(navigation.BaseUri, navigation.Uri);

            var start = app.Context.Render<Start>();
            start.Find("#username").Input("10000001");
            start.Find("#password").Input("Sunshine#2026");
            start.Find("#btnSignIn").Click();
            start.WaitForAssertion(() => Assert.Contains("The membership ID or password you entered is incorrect.", start.Markup), TimeSpan.FromSeconds(10));
            await app.SignIn("10000001", "Moonrise#2027", 101);
        }

        [Fact]
        public async Task AChangeWithAWrongCurrentPasswordOrANewOneBreakingTheRulesIsRefused()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var page = app.Context.Render<CurrentPasswordPage>();

            page.FindAll("input")[0].Input("Sunshine#2026");
            page.FindAll("input")[1].Input("moonrise");
            page.Find("form").Submit();
            // The rule break is caught on the page with no wait, before any request is made.
            Assert.NotNull(page.Find(".text-field-group.error"));

            page.FindAll("input")[0].Input("Wrong#2026");
            page.FindAll("input")[1].Input("Moonrise#2027");
            page.Find("form").Submit();
            // A wrong current password is reported only after the check returns, so this waits.
            page.WaitForAssertion(() => Assert.Contains("The current password you entered is incorrect.", page.Markup), TimeSpan.FromSeconds(10));

            // Neither attempt changed the stored password.
            Assert.Equal("Sunshine#2026", app.Store.FindMember("10000001").Password);
        }
    }
}
