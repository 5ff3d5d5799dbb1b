/*
 * Covers editing contact details and communication preferences. Each test signs in, renders the
 * contact details or preferences page, taps a row's edit button, fills the update page and
 * submits, then checks the JSON in app.Store and, where it matters, the page shown afterwards.
 * Invalid or incomplete input must show the field's message and leave the store unchanged. The
 * helpers wait for a known text before acting, so no button is clicked before the page has loaded
 * its data.
 */
using System.Text.Json.Nodes;
using Bunit;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Pages.Membership;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class ContactDetailsTests
    {
        /// <summary>
        /// Limit for each WaitForAssertion, since saves and loads finish asynchronously.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The stored membership JSON; the default id is the membership most tests sign in to.
        /// </summary>
        private static JsonObject Membership(TestApp app, string id = "20000002") => app.Store.Memberships[id];

        /// <summary>
        /// One person's entry in that membership's people array, matched on personId; First throws
        /// if the id is absent.
        /// </summary>
        private static JsonNode Person(TestApp app, int personId) => Membership(app)["people"].AsArray().First(p => (int)p["personId"] == personId);

        /// <summary>
        /// Waiting for the given text both confirms the data has loaded and, after an edit, that
        /// the earlier change is shown.
        /// </summary>
        private static IRenderedComponent<ContactDetailsPage> ContactDetails(TestApp app, string shows)
        {
            var page = app.Context.Render<ContactDetailsPage>();
            page.WaitForAssertion(() => Assert.Contains(shows, page.Markup), Timeout);
            return page;
        }

        /// <summary>Taps the row's button on the contact details and renders the update page it opens.</summary>
        private static IRenderedComponent<TPage> Edit<TPage>(TestApp app, string row, string shows = "-") where TPage : IComponent
        {
            // The button title is Edit followed by the row label, e.g. Edit Mobile phone. The
            // default shows value waits only for a hyphen anywhere in the markup.
            ContactDetails(app, shows).Find($"button[title='Edit {row}']").Click();
            return app.Context.Render<TPage>();
        }

        [Fact]
        public async Task AMemberChangesTheirPhoneEmailAndAddressAndSeesThemOnTheContactDetails()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var phone = Edit<UpdatePhonePage>(app, "Mobile phone", "0400 333 444");
            // Tapping edit navigates to the phone update route before that page is rendered.
            Assert.EndsWith("/membership/updatephone", app.Get<NavigationManager>().Uri);
            phone.Find("input").Input("0411 222 333");
            phone.Find("form").Submit();
            // The new mobile is checked in the store for person 201, not only in the markup.
            phone.WaitForAssertion(() => Assert.Equal("0411 222 333", (string)Person(app, 201)["mobileNumber"]), Timeout);

            // Waiting for the new mobile on the reloaded contact details shows the phone save
            // before the email edit starts.
            var email = Edit<UpdateEmailAddressPage>(app, "Email", "0411 222 333");
            email.Find("input").Input("sam.new@example.com");
            email.Find("form").Submit();
            email.WaitForAssertion(() => Assert.Equal("sam.new@example.com", (string)Person(app, 201)["emailAddress"]), Timeout);

            var address = Edit<UpdateAddressPage>(app, "Postal address", "sam.new@example.com");
            // The postal form opens filled with the stored address; input 0 holds the first line
            // and input 2 the suburb.
            Assert.Equal("PO Box 512", address.FindAll("input")[0].GetAttribute("value"));
            address.FindAll("input")[0].Input("PO Box 77");
            address.FindAll("input")[2].Input("Neutral Bay");
            address.FindAll("input")[3].Input("2089");
            address.Find("form").Submit();
            address.WaitForAssertion(() => Assert.Equal("Neutral Bay", (string)Membership(app)["contactDetails"]["postalAddress"]["suburb"]), Timeout);

            var details = ContactDetails(app, "PO Box 77");
            Assert.Contains("0411 222 333", details.Markup);
            Assert.Contains("sam.new@example.com", details.Markup);
            // The state was not touched, so the line keeps NSW with the new suburb and postcode.
            Assert.Contains("Neutral Bay NSW 2089", details.Markup);
            // The home address keeps one line per part.
            Assert.NotEmpty(details.FindAll(".custom-label__value br"));
        }

        [Fact]
        public async Task AnEmptyOrInvalidEmailShowsItsErrorAndSavesNothing()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var email = Edit<UpdateEmailAddressPage>(app, "Email", "sam.nguyen@example.com");

            // An empty field and an address ending at the @ both give the same message, and the
            // stored email stays the original after each try; the one rendered page is reused
            // across the loop.
            foreach (var typed in new[] { "", "sam.nguyen@" })
            {
                email.Find("input").Input(typed);
                email.Find("form").Submit();
                email.WaitForAssertion(() => Assert.Contains("Please enter a valid email address.", email.Markup), Timeout);
                Assert.Equal("sam.nguyen@example.com", (string)Person(app, 201)["emailAddress"]);
            }
        }

        [Fact]
        public async Task AnInvalidPhoneNumberShowsItsErrorAndSavesNothing()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var mobile = Edit<UpdatePhonePage>(app, "Mobile phone", "0400 333 444");
            // A landline number in the mobile field is refused.
            mobile.Find("input").Input("02 9969 4455");
            mobile.Find("form").Submit();
            mobile.WaitForAssertion(() => Assert.Contains("Please enter a valid mobile number.", mobile.Markup), Timeout);

            var home = Edit<UpdatePhonePage>(app, "Home", "02 9969 4455");
            // Too few digits for a home number that includes the area code.
            home.Find("input").Input("9969 44");
            home.Find("form").Submit();
            home.WaitForAssertion(() => Assert.Contains("Please enter a valid phone number, including the area code.", home.Markup), Timeout);

            // Neither refused number reached the store; home numbers sit under
            // contactDetails.phoneNumbers, keyed by person id.
            Assert.Equal("0400 333 444", (string)Person(app, 201)["mobileNumber"]);
            Assert.Equal("02 9969 4455", (string)Membership(app)["contactDetails"]["phoneNumbers"]["201"]["home"]);
        }

        [Fact]
        public async Task AnAddressMissingAPartShowsEachFieldsErrorAndSavesNothing()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            // Membership 10000001 has no separate postal address, which the row shows as Same as
            // home address.
            var address = Edit<UpdateAddressPage>(app, "Postal address", "Same as home address");

            // Submitting the blank form reports all four parts at once.
            address.Find("form").Submit();

            address.WaitForAssertion(() => Assert.Contains("Please enter the street address.", address.Markup), Timeout);
            Assert.Contains("Please enter the suburb.", address.Markup);
            Assert.Contains("Please choose the state.", address.Markup);
            Assert.Contains("Please enter a four-digit postcode.", address.Markup);
            // The postal address stays null in the store.
            Assert.Null(Membership(app, "10000001")["contactDetails"]["postalAddress"]);
        }

        [Fact]
        public async Task TheHomeAddressKeepsItsStateAndAsksTheMemberToContactUsWhileThePostalStateMayChange()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var home = Edit<UpdateAddressPage>(app, "Home address", "27 Harbour View Rd");
            // The home form has no state drop-down, so the state is set on the view model directly
            // to attempt the change.
            Assert.Empty(home.FindAll("select"));
            Assert.Contains("If you're moving to a different state, please", home.Markup);
            home.Instance.ViewModel.Address.StateCode = "VIC";
            home.Find("form").Submit();
            // A new home state shows the contact-us text instead of saving; the stored home state
            // is still NSW.
            home.WaitForAssertion(() => Assert.Contains("your cover and premium may change", home.Find(".page__grid").TextContent), Timeout);
            Assert.Equal("NSW", (string)Membership(app)["contactDetails"]["homeAddress"]["stateCode"]);

            var postal = Edit<UpdateAddressPage>(app, "Postal address", "27 Harbour View Rd");
            // The postal form has a state drop-down, and its change is saved.
            postal.Find("select").Change("VIC");
            postal.Find("form").Submit();
            postal.WaitForAssertion(() => Assert.Equal("VIC", (string)Membership(app)["contactDetails"]["postalAddress"]["stateCode"]), Timeout);
        }

        [Fact]
        public async Task AMemberChangesWhetherTheyTakePartInResearchAndSeesItOnTheirPreferences()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var prefs = app.Context.Render<CommsPrefsPage>();
            // No, thanks is the research answer before the edit.
            prefs.WaitForAssertion(() => Assert.Contains("No, thanks", prefs.Markup), Timeout);

            // The edit buttons act once the preferences have loaded.
            prefs.WaitForAssertion(() =>
            {
                // Clicking inside the retried assertion repeats the click until the research route
                // is reached. The edit buttons' titles end in a space, and index 2 is the research
                // row.
                prefs.FindAll("button[title='Edit ']")[2].Click();
                Assert.EndsWith("/membership/updateresearchsurveycommsprefs", app.Get<NavigationManager>().Uri);
            }, Timeout);
            var research = app.Context.Render<UpdateCommsPrefsResearchSurveysPage>();
            // The first radio group sets research to true in the store, and the reloaded page then
            // reads Yes.
            research.FindAll(".radiobutton__field-group")[0].Click();
            research.Find("form").Submit();

            research.WaitForAssertion(() => Assert.True((bool)Membership(app)["commsPrefs"]["201"]["research"]), Timeout);
            var after = app.Context.Render<CommsPrefsPage>();
            after.WaitForAssertion(() => Assert.Contains("Yes, I'd like to take part", after.Markup), Timeout);
        }

        [Fact]
        public async Task ServiceAndPromotionPreferencesAreSavedAndReadBackForThePersonChosen()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var prefs = app.Context.Render<CommsPrefsPage>();
            // The first value on the page is the service and cover channel, Email & SMS to begin
            // with.
            prefs.WaitForAssertion(() => Assert.Equal("Email & SMS", prefs.Find(".custom-label__value").TextContent), Timeout);

            prefs.FindAll("button[title='Edit ']")[0].Click();
            var service = app.Context.Render<UpdateCommsPrefsServiceAndCoverPage>();
            // The second radio group turns membership email off; the reloaded page then reads
            // Post.
            service.FindAll(".radiobutton__field-group")[1].Click();
            service.Find("form").Submit();
            service.WaitForAssertion(() => Assert.False((bool)Membership(app)["commsPrefs"]["201"]["mshipEmail"]), Timeout);

            prefs = app.Context.Render<CommsPrefsPage>();
            prefs.WaitForAssertion(() => Assert.Equal("Post", prefs.Find(".custom-label__value").TextContent), Timeout);
            prefs.FindAll("button[title='Edit ']")[1].Click();
            var promos = app.Context.Render<UpdateCommsPrefsPromosAndOffersPage>();
            // The fifth checkbox on the promotions page sets the optical SMS flag checked below.
            promos.FindAll("input[type=checkbox]")[4].Change(true);
            promos.Find("form").Submit();
            promos.WaitForAssertion(() => Assert.True((bool)Membership(app)["commsPrefs"]["201"]["opticalPromoSms"]), Timeout);

            prefs = app.Context.Render<CommsPrefsPage>();
            // The third value reads Email & SMS after the promotion change.
            prefs.WaitForAssertion(() => Assert.Equal("Email & SMS", prefs.FindAll(".custom-label__value")[2].TextContent), Timeout);
            // Choosing person 202 reloads the preferences for that person, whose research answer
            // is Yes.
            prefs.Find("select").Change("202");
            prefs.WaitForAssertion(() => Assert.Contains("Yes, I'd like to take part", prefs.Markup), Timeout);
        }
    }
}
