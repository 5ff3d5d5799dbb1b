/*
 * Drives sign-in through the Start, code delivery, code entry and member selection pages. Where
 * the steps before code entry are not under test, it goes through TestApp's view-model helpers
 * instead. The assembly-wide attribute below turns off parallel tests, because TestApp.Current and
 * NavigationHelper's stacks are static and shared by every test. Results are checked by navigation
 * URI, page markup, the fund API's store, and the authentication and user settings services.
 */
using Bunit;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Pages;
using MobileHealthFund.Web.Pages.SignIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileHealthFund.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task AMemberSignsInWithPasswordAndCodeAndLandsHome()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();

            var start = app.Context.Render<Start>();
            start.Find("#username").Input("10000001");
            start.Find("#password").Input("Sunshine#2026");
            // This Click runs on the renderer's dispatcher through UserActions, not through
            // bUnit's own extension.
            start.Find("#btnSignIn").Click();
            start.WaitForAssertion(() => Assert.EndsWith("/signin/mfacodedeliveryselection", navigation.Uri), TimeSpan.FromSeconds(10));

            var delivery = app.Context.Render<MFACodeDeliverySelectionPage>();
            // Checking the email radio makes the next step send the code by email, which the
            // store's channel confirms.
            delivery.Find("#emailRadio").Change(true);
            delivery.Find("#btnNext").Click();
            delivery.WaitForAssertion(() => Assert.EndsWith("/signin/mfacodeentry", navigation.Uri), TimeSpan.FromSeconds(10));
            Assert.Equal("email", app.Store.SentCodes.Last().Channel);

            var entry = app.Context.Render<MFACodeEnterPage>();
            entry.Find("input").Input(app.LastSentCode);
            entry.Find("#btnRegister").Click();
            entry.WaitForAssertion(() => Assert.EndsWith("/home", navigation.Uri), TimeSpan.FromSeconds(10));

            Assert.True(app.Get<IAuthenticationHelper>().IsAuthenticated);
            // Membership 10000001 skips member selection and lands on home with person 101 already
            // stored.
            Assert.Equal(101, await app.Get<IUserSettings>().GetPersonId());
        }

        [Fact]
        public void EmptyFieldsEachShowTheirErrorAndSendNothing()
        {
            using var app = new TestApp();

            var start = app.Context.Render<Start>();
            // Clicking with both fields empty must show both required messages at once and start
            // no sign-in at the API.
            start.Find("#btnSignIn").Click();

            Assert.Contains(Fusion.MobileHealthFund.Core.Resources.MembershipIdRequired, start.Markup);
            Assert.Contains(Fusion.MobileHealthFund.Core.Resources.PasswordRequired, start.Markup);
            Assert.Empty(app.Store.PendingSignIns);
        }

        [Fact]
        public void AWrongPasswordShowsTheApisMessage()
        {
            using var app = new TestApp();

            var start = app.Context.Render<Start>();
            start.Find("#username").Input("10000001");
            start.Find("#password").Input("wrong");
            start.Find("#btnSignIn").Click();

            // The message is asserted word for word, as the API returns it for the failed
            // password.
            start.WaitForAssertion(() => Assert.Contains("The membership ID or password you entered is incorrect.", start.Markup), TimeSpan.FromSeconds(10));
            Assert.False(app.Get<IAuthenticationHelper>().IsAuthenticated);
        }

        [Fact]
        public async Task AWrongCodeShowsAnErrorAndDoesNotSignIn()
        {
            using var app = new TestApp();
            // StartSignIn goes through the view models to the code entry step, the code sent by
            // the first delivery option, so the page renders with a code pending.
            var signIn = await app.StartSignIn("10000001", "Sunshine#2026");

            var entry = app.Context.Render<MFACodeEnterPage>();
            // Picks a code sure to differ from the one sent, as RegisterTests does.
            entry.Find("input").Input(app.LastSentCode == "000000" ? "111111" : "000000");
            entry.Find("#btnRegister").Click();

            entry.WaitForAssertion(() => Assert.Contains("The code you entered is incorrect.", entry.Markup), TimeSpan.FromSeconds(10));
            Assert.False(app.Get<IAuthenticationHelper>().IsAuthenticated);
        }

        [Fact]
        public async Task AMemberWithSeveralPeopleSaysWhoTheyAreBeforeHome()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();
            await app.StartSignIn("20000002", "Harbour#2026");

            var entry = app.Context.Render<MFACodeEnterPage>();
            entry.Find("input").Input(app.LastSentCode);
            entry.Find("#btnRegister").Click();
            // For this membership a correct code leads to member selection instead of home.
            entry.WaitForAssertion(() => Assert.EndsWith("/memberselection", navigation.Uri), TimeSpan.FromSeconds(10));

            // The page reads the chosen person through JS interop, so 202 is set up as the radio
            // value before submitting.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioPersons").SetResult("202");
            var selection = app.Context.Render<MemberSelectionPage>();
            // Waits for the person list to load before the form is submitted.
            selection.WaitForAssertion(() => Assert.Contains("Chris", selection.Markup), TimeSpan.FromSeconds(10));
            selection.Find("form").Submit();

            selection.WaitForAssertion(() => Assert.EndsWith("/home", navigation.Uri), TimeSpan.FromSeconds(10));
            Assert.Equal(202, await app.Get<IUserSettings>().GetPersonId());
        }

        [Fact]
        public void AMemberWithNoPhoneOrEmailIsToldToContactTheFund()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();

            var start = app.Context.Render<Start>();
            start.Find("#username").Input("30000003");
            start.Find("#password").Input("Outback#2026");
            start.Find("#btnSignIn").Click();

            // This case is caught right after the password, before any code delivery choice.
            start.WaitForAssertion(() => Assert.EndsWith("/signin/mfanocommunication", navigation.Uri), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void AnExpiredTokenReadsAsSignedOut()
        {
            using var app = new TestApp();
            var authentication = app.Get<IAuthenticationHelper>();
            var settings = app.Get<IUserSettings>();

            // With the flag set, IsAuthenticated reads true while TokenExpires lies five minutes
            // ahead and false once it is a minute past, with no change to the flag.
            authentication.IsAuthenticated = true;
            settings.TokenExpires = DateTimeOffset.UtcNow.AddMinutes(5);
            Assert.True(authentication.IsAuthenticated);

            settings.TokenExpires = DateTimeOffset.UtcNow.AddMinutes(-1);
            Assert.False(authentication.IsAuthenticated);
        }

        [Fact]
        public async Task APageOpenedSignedOutLeadsToSignInThenOnToThatPage()
        {
            using var app = new TestApp();
            var navigation = app.Get<NavigationManager>();
            // Opening a page while signed out stays on the base URI and pushes a StartViewModel
            // that remembers the target view model type.
            await app.Get<MvvmCross.Navigation.IMvxNavigationService>().Navigate(typeof(ContactUsWebViewModel));
            Assert.Equal(navigation.BaseUri, navigation.Uri);
            var start = (StartViewModel)MobileHealthFund.Web.Helpers.NavigationHelper.MainNavigationStack.Last();
            Assert.Equal(typeof(ContactUsWebViewModel), start._viewModelNavigationParameters.ViewModelType);

            // Passing those remembered parameters into sign-in makes a correct code go on to the
            // contact page rather than home.
            var signIn = await app.StartSignIn("10000001", "Sunshine#2026", start._viewModelNavigationParameters);
            var entry = app.Context.Render<MFACodeEnterPage>();
            entry.Find("input").Input(app.LastSentCode);
            entry.Find("#btnRegister").Click();

            entry.WaitForAssertion(() => Assert.EndsWith("/contactusweb", navigation.Uri), TimeSpan.FromSeconds(10));
        }
    }
}
