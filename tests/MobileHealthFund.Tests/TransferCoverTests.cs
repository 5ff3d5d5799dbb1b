/*
 * Walks the dependant transfer-cover flow from end to end with bUnit against a TestApp, checking
 * both the rendered pages and the request saved in the app's in-memory store. The helpers build on
 * each other: ToPersonDetails signs in and passes the coverage and info pages, ToCoverType fills
 * in contact and address, and ToSummary picks cover and start date. Each helper returns its
 * rendered page so a test can branch off at that stage. After a submit, the next page is rendered
 * afresh, and navigation is confirmed through NavigationManager's URI.
 */
using System.Text.Json.Nodes;
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Pages.Dependant;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class TransferCoverTests
    {
        /// <summary>
        /// Shared by every WaitForAssertion, because validation messages and page data can render
        /// after Submit returns.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Formatted day-first to match the start-date input, and well inside the today-to-one-year
        /// window that the range test probes.
        /// </summary>
        private static string InTwoWeeks => DateTime.Today.AddDays(14).ToString("dd/MM/yyyy");

        /// <summary>
        /// The conditional access on transferRequests yields null before any request has been
        /// saved, which the consent test relies on.
        /// </summary>
        private static JsonNode Request(TestApp app) => app.Store.Memberships["20000002"]["transferRequests"]?["205"];

        /// <summary>
        /// Matched on the ending and ignoring case, because Uri is absolute and includes the test
        /// host's base address.
        /// </summary>
        private static void AssertOn(TestApp app, string route) => Assert.EndsWith(route, app.Get<NavigationManager>().Uri, StringComparison.OrdinalIgnoreCase);

        /// <summary>Renders the page the last navigation opened, once it shows what the check looks for.</summary>
        private static IRenderedComponent<TPage> Page<TPage>(TestApp app, Action<IRenderedComponent<TPage>> check) where TPage : IComponent
        {
            var page = app.Context.Render<TPage>();
            // Retries the check until it passes or Timeout runs out, so a page that loads its data
            // asynchronously is returned only once it is populated. A timeout throws from here and
            // fails the test.
            page.WaitForAssertion(() => check(page), Timeout);
            return page;
        }

        /// <summary>Signs Sam in and, from the people covered, starts to transfer Ella (205, a dependant of 26), straight to how a transfer goes and on to her contact details.</summary>
        private static async Task<IRenderedComponent<DependantTransferCoverPersonDetailsPage>> ToPersonDetails(TestApp app)
        {
            await app.SignIn("20000002", "Harbour#2026", 201);
            // The coverage page reads its radio choice through JS interop, so this stub makes it
            // answer "true" and choose the transfer option.
            app.Context.JSInterop.Setup<string>("getRadioValue", "transferCover").SetResult("true");
            var members = app.Get<MembersViewModel>();
            await members.Initialize();
            // Single throws unless exactly one covered person has this full name, so the fixture
            // data must stay unique.
            await members.ViewDependantCoverageCommand.ExecuteAsync(members.Members.Single(person => person.FullName == "Ella Nguyen"));
            // Each Page call renders whatever page the previous submit navigated to, so the order
            // of these lines is the order of the flow.
            Page<DependantCoveragePage>(app, page => Assert.Contains(Resources.TransferToSingleCoverPolicy, page.Markup)).Find("form").Submit();
            Page<DependantTransferCoverInfoPage>(app, page => Assert.Contains("Transferring is as easy as 1, 2, 3", page.Markup)).Find("form").Submit();
            // The first input arriving prefilled with the name shows that the person was carried
            // over from the membership.
            return Page<DependantTransferCoverPersonDetailsPage>(app, page => Assert.Equal("Ella Nguyen", page.Find("input").GetAttribute("value")));
        }

        /// <summary>Goes on with Ella's phone, email and address to the cover type and start date.</summary>
        private static async Task<IRenderedComponent<DependantTransferCoverTypePage>> ToCoverType(TestApp app)
        {
            var details = await ToPersonDetails(app);
            // Inputs are positional: index 1 is the phone and index 2 the email, and the first
            // input holds the name.
            details.FindAll("input")[1].Input("0412 345 678");
            details.FindAll("input")[2].Input("ella.nguyen@example.com");
            details.Find("form").Submit();
            var address = Page<DependantTransferCoverAddressPage>(app, page => Assert.Contains("City or suburb", page.Markup));
            // Address index 1 stays empty, while indexes 2, 3 and 4 take suburb, state and
            // postcode.
            address.FindAll("input")[0].Input("5 Ocean St");
            address.FindAll("input")[2].Input("Bondi");
            address.FindAll("input")[3].Input("NSW");
            address.FindAll("input")[4].Input("2026");
            address.Find("form").Submit();
            return Page<DependantTransferCoverTypePage>(app, page => Assert.Contains("Extras only", page.Find("select").TextContent));
        }

        /// <summary>Goes on with extras cover from two weeks on to the summary.</summary>
        private static async Task<IRenderedComponent<DependantTransferCoverSummaryPage>> ToSummary(TestApp app)
        {
            var type = await ToCoverType(app);
            // Change rather than Input, since the select and the date field are expected to bind
            // on change.
            type.Find("select").Change("Extras only");
            type.Find("input").Change(InTwoWeeks);
            type.Find("form").Submit();
            return Page<DependantTransferCoverSummaryPage>(app, page => Assert.Contains("Ella Nguyen", page.Markup));
        }

        /// <summary>
        /// Values come back in display order: name, phone, email, address, cover type, start date.
        /// The tests index into this order.
        /// </summary>
        private static string[] SummaryValues(IRenderedComponent<DependantTransferCoverSummaryPage> summary) =>
            summary.FindAll(".custom-label__value").Select(value => value.TextContent).ToArray();

        [Fact]
        public async Task AMemberTransfersADependantChangingThePhoneOnTheSummaryAndTheRequestIsKept()
        {
            using var app = new TestApp();
            var summary = await ToSummary(app);
            // The date is entered as dd/MM/yyyy but shown as dd MMM yyyy, and the address joins
            // street and locality with a newline.
            Assert.Equal(new[] { "Ella Nguyen", "0412 345 678", "ella.nguyen@example.com", "5 Ocean St\nBondi NSW 2026", "Extras only", DateTime.Today.AddDays(14).ToString("dd MMM yyyy") }, SummaryValues(summary));

            summary.Find("button[title='Edit Phone number']").Click();
            AssertOn(app, "/dependant/transfercoverupdatephone");
            var phone = app.Context.Render<DependantTransferCoverUpdatePhonePage>();
            phone.Find("input").Input("02 9300 1234");
            phone.Find("form").Submit();
            // Rendered anew so the summary picks up the phone that the update page stored.
            summary = app.Context.Render<DependantTransferCoverSummaryPage>();
            Assert.Equal("02 9300 1234", SummaryValues(summary)[1]);
            summary.Find("input[type=checkbox]").Change(true);
            summary.Find("form").Submit();

            summary.WaitForAssertion(() => AssertOn(app, "/dependant/transfercoversuccess"), Timeout);
            var success = app.Context.Render<DependantTransferCoverSuccessPage>();
            Assert.Contains("We'll contact Ella soon", success.Markup);
            success.Find("button").Click();
            // The success button steps back seven history entries in one JS call rather than
            // navigating forward.
            Assert.Equal(-7, app.Context.JSInterop.VerifyInvoke("goBackMany").Arguments[0]);
            // The stored request carries the edited phone, which shows the summary edit reached
            // what was sent.
            Assert.Equal("02 9300 1234", (string)Request(app)["phoneNumber"]);
            Assert.Equal("Bondi", (string)Request(app)["address"]["suburb"]);
            Assert.Equal("Extras only", (string)Request(app)["coverType"]);
            Assert.True((bool)Request(app)["hasConsent"]);

            var info = app.Get<DependantTransferCoverInfoViewModel>();
            // Looks up person 205 from the membership again; default passes an empty cancellation
            // token.
            info.Prepare(new TransferCoverDetails { Person = (await app.Get<IDataService>().GetMembership(default)).People.Single(person => person.PersonId == 205) });
            await info.Initialize();
            // Once a request exists, the info step for the same person switches to its alternate
            // text instead of the normal flow.
            Assert.True(info.ShowAlternateFlow);
            Assert.Contains("We already have a request to transfer **Ella**", info.AlternateFlowText);
        }

        [Fact]
        public async Task TheContactDetailsAndAddressShowTheirFieldErrors()
        {
            using var app = new TestApp();
            var details = await ToPersonDetails(app);
            // A phone missing digits and an email with no domain each fail, both messages appear
            // together, and the route stays put.
            details.FindAll("input")[1].Input("0412 345");
            details.FindAll("input")[2].Input("ella.nguyen@");
            details.Find("form").Submit();
            details.WaitForAssertion(() => Assert.Contains("Please enter a valid phone number, including the area code.", details.Markup), Timeout);
            Assert.Contains("Please enter a valid email address.", details.Markup);
            AssertOn(app, "/dependant/transfercoverpersondetails");

            details.FindAll("input")[1].Input("0412 345 678");
            // Clearing the email still lets the form move on to the address page.
            details.FindAll("input")[2].Input("");
            details.Find("form").Submit();
            AssertOn(app, "/dependant/transfercoveraddress");
            var address = app.Context.Render<DependantTransferCoverAddressPage>();
            // Submitting the address empty raises a message for every required field at once.
            address.Find("form").Submit();
            address.WaitForAssertion(() => Assert.Contains("Please enter the street address.", address.Markup), Timeout);
            Assert.Contains("Please enter the suburb.", address.Markup);
            Assert.Contains("Please choose the state.", address.Markup);
            Assert.Contains("Please enter a four-digit postcode.", address.Markup);
            AssertOn(app, "/dependant/transfercoveraddress");
        }

        [Fact]
        public async Task ACoverStartDateOutsideTheNextYearIsRefused()
        {
            using var app = new TestApp();
            var type = await ToCoverType(app);

            // The two dates lie one day outside each end of the allowed range, today through one
            // year from today.
            foreach (var date in new[] { DateTime.Today.AddDays(-1), DateTime.Today.AddYears(1).AddDays(1) })
            {
                type.Find("input").Change(date.ToString("dd/MM/yyyy"));
                type.Find("form").Submit();
                // The message states the upper bound formatted as d MMMM yyyy.
                type.WaitForAssertion(() => Assert.Contains($"Please choose a start date from today to {DateTime.Today.AddYears(1):d MMMM yyyy}.", type.Markup), Timeout);
                AssertOn(app, "/dependant/transfercovertype");
            }
        }

        [Fact]
        public async Task WithoutConsentTheRequestIsNotSent()
        {
            using var app = new TestApp();
            var summary = await ToSummary(app);

            // Submitted without ticking the consent checkbox.
            summary.Find("form").Submit();

            summary.WaitForAssertion(() => Assert.Contains("Please give your consent so we can contact them.", summary.Markup), Timeout);
            AssertOn(app, "/dependant/transfercoversummary");
            // No request is saved when consent is missing.
            Assert.Null(Request(app));
        }

        [Fact]
        public async Task AnUpdatePageChangesOnlyItsPartOfTheSummary()
        {
            using var app = new TestApp();
            var summary = await ToSummary(app);
            var before = SummaryValues(summary);

            summary.Find("button[title='Edit Their address']").Click();
            var address = app.Context.Render<DependantTransferCoverUpdateAddressPage>();
            address.FindAll("input")[2].Input("Coogee");
            address.FindAll("input")[3].Input("2034");
            address.Find("form").Submit();
            var after = SummaryValues(app.Context.Render<DependantTransferCoverSummaryPage>());
            Assert.Equal("5 Ocean St\nCoogee NSW 2034", after[3]);
            // Every value other than the address, at index 3, is unchanged after the address edit.
            Assert.Equal(before.Where((_, i) => i != 3), after.Where((_, i) => i != 3));

            app.Context.Render<DependantTransferCoverSummaryPage>().Find("button[title='Edit Cover type']").Click();
            var coverType = app.Context.Render<DependantTransferCoverUpdateCoverTypePage>();
            // Change runs inside the wait so it retries until the select has rendered and can take
            // the value.
            coverType.WaitForAssertion(() => coverType.Find("select").Change("Hospital only"), Timeout);
            coverType.Find("form").Submit();
            var last = SummaryValues(app.Context.Render<DependantTransferCoverSummaryPage>());
            Assert.Equal("Hospital only", last[4]);
            // Compared with the values after the address edit, so only the cover type at index 4
            // differs.
            Assert.Equal(after.Where((_, i) => i != 4), last.Where((_, i) => i != 4));
        }
    }
}
