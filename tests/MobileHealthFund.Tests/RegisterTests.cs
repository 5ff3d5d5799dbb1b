/*
 * Drives the member registration pages end to end with bUnit on a TestApp, checking where each
 * step navigates and what the fund API's store records. Register fills in the first page and
 * submits it. RegisterUpToCode chains that with the communication choice, so tests can start at
 * the emailed code. Each test builds its own TestApp, so the store and navigation start fresh.
 * Pages for later steps are rendered only after the earlier step's navigation has been asserted.
 */
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Pages.SignIn;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class RegisterTests
    {
        /// <summary>Fills in the register page's membership ID, last name and birth date and goes on.</summary>
        private static IRenderedComponent<RegisterPage> Register(TestApp app, string membershipId, string lastName, string dateOfBirth)
        {
            var page = app.Context.Render<RegisterPage>();
            // Relies on the page rendering its three inputs in the order membership ID, last name,
            // birth date; a reordered or extra input would shift every value.
            var inputs = page.FindAll("input");
            inputs[0].Input(membershipId);
            inputs[1].Input(lastName);
            inputs[2].Input(dateOfBirth);
            // Returns without waiting, because the submit's API call finishes asynchronously;
            // callers wait on the URI or the markup themselves.
            page.Find("form").Submit();
            return page;
        }

        /// <summary>Registers Chris (20000002, person 202) up to the code entry page, the code sent by email.</summary>
        private static void RegisterUpToCode(TestApp app)
        {
            var navigation = app.Get<NavigationManager>();
            var register = Register(app, "20000002", "Nguyen", "20/05/1979");
            register.WaitForAssertion(() => Assert.EndsWith("/signin/registerselectcommunication", navigation.Uri), TimeSpan.FromSeconds(10));

            // The page reads the chosen radio through JS interop, and in loose mode an unset call
            // returns null, so this result must be set up before the form is submitted.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioCommunication").SetResult("Email");
            var select = app.Context.Render<RegisterSelectCommunicationPage>();
            select.Find("form").Submit();
            select.WaitForAssertion(() => Assert.EndsWith("/resetpassword/codeentry", navigation.Uri), TimeSpan.FromSeconds(10));
            // The store's last sent code records the address it went to, which shows the Email
            // choice reached the API.
            Assert.Equal("chris.nguyen@example.com", app.Store.SentCodes.Last().Destination);
        }

        [Fact]
        public async Task AMemberWithoutOnlineAccessRegistersAndSignsInWithTheNewPassword()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();
            RegisterUpToCode(app);

            var entry = app.Context.Render<RegisterPasswordCodeEntryPage>();
            entry.Find("input").Input(app.LastSentCode);
            entry.Find("form").Submit();
            entry.WaitForAssertion(() => Assert.EndsWith("/signin/registerenterpassword", navigation.Uri), TimeSpan.FromSeconds(10));

            var password = app.Context.Render<RegisterEnterPasswordPage>();
            password.Find("input").Input("Bridge#2026");
            password.Find("form").Submit();
            password.WaitForAssertion(() => Assert.EndsWith("/registersuccess", navigation.Uri), TimeSpan.FromSeconds(10));

            var success = app.Context.Render<RegisterSuccessPage>();
            success.Find(".base-page__button button").Click();
            // The success page's button leads back to the base URI, where sign-in starts.
            Assert.Equal(navigation.BaseUri, navigation.Uri);

            // Signing in with the new password as person 202 shows that registration stored it.
            await app.SignIn("20000002", "Bridge#2026", 202);
            Assert.True(app.Get<IAuthenticationHelper>().IsAuthenticated);
        }

        [Fact]
        public void DetailsMatchingNoMemberOrARegisteredOneAreRefused()
        {
            using var app = new TestApp();

            // The birth date is one day off the registered one, so the details match no member.
            var wrongBirthDate = Register(app, "20000002", "Nguyen", "21/05/1979");
            wrongBirthDate.WaitForAssertion(() => Assert.Contains("match our records.", wrongBirthDate.Markup), TimeSpan.FromSeconds(10));

            // Membership 10000001 is the one SignInTests signs in with a password, so it already
            // has online access and registration is refused.
            var registered = Register(app, "10000001", "Citizen", "14/03/1985");
            registered.WaitForAssertion(() => Assert.Contains("registered for online access.", registered.Markup), TimeSpan.FromSeconds(10));

            // Neither refusal may send a code or leave the start URI.
            Assert.Empty(app.Store.SentCodes);
            Assert.Equal(app.Get<NavigationManager>().BaseUri, app.Get<NavigationManager>().Uri);
        }

        [Fact]
        public void AMemberWithNoPhoneOrEmailGoesToNoCommunication()
        {
            using var app = new TestApp();

            // The ID and last name are the same as Chris's, but another birth date leads to the
            // no-communication page rather than the mismatch message.
            var register = Register(app, "20000002", "Nguyen", "09/08/2004");

            register.WaitForAssertion(() => Assert.EndsWith("/signin/registernocommunication", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
            var page = app.Context.Render<RegisterNoComminicationPage>();
            Assert.Contains(Resources.CommunicationDetailsRequiredToSendRegisterCode, page.Markup);
        }

        [Fact]
        public void AWrongCodeLeadsToTheCodeErrorPage()
        {
            using var app = new TestApp();
            RegisterUpToCode(app);

            var entry = app.Context.Render<RegisterPasswordCodeEntryPage>();
            // Picks a code sure to differ from the one sent: if 000000 was sent it types 111111,
            // otherwise 000000.
            entry.Find("input").Input(app.LastSentCode == "000000" ? "111111" : "000000");
            entry.Find("form").Submit();

            entry.WaitForAssertion(() => Assert.EndsWith("/signin/registerpasswordcodeerror", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
            var error = app.Context.Render<RegisterPasswordCodeErrorPage>();
            Assert.Contains("The code you entered is incorrect.", error.Markup);
            // A wrong code must leave the member record looked up as 20000002-202 unregistered.
            Assert.False(app.Store.FindMember("20000002-202").Registered);
        }

        [Fact]
        public void APasswordBreakingTheRulesIsRefused()
        {
            using var app = new TestApp();
            RegisterUpToCode(app);
            var entry = app.Context.Render<RegisterPasswordCodeEntryPage>();
            entry.Find("input").Input(app.LastSentCode);
            entry.Find("form").Submit();
            entry.WaitForAssertion(() => Assert.EndsWith("/signin/registerenterpassword", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));

            var password = app.Context.Render<RegisterEnterPasswordPage>();
            Assert.Contains(Resources.PasswordRequirements, password.Markup);
            // Each value lacks one trait that Bridge#2026 has: Short#1 has only seven characters,
            // the next two have no uppercase or no lowercase letter, and NoNumbers# has no digit.
            foreach (var broken in new[] { "Short#1", "nouppercase#2026", "NOLOWERCASE#2026", "NoNumbers#" })
            {
                password.Find("input").Input(broken);
                password.Find("form").Submit();
                Assert.Contains(Resources.PasswordDoesNotMeetRequirements, password.Markup);
            }

            // After all four attempts the page has not moved on and the member is still
            // unregistered.
            Assert.EndsWith("/signin/registerenterpassword", app.Get<NavigationManager>().Uri);
            Assert.False(app.Store.FindMember("20000002-202").Registered);
        }
    }
}
