/*
 * Drives the dependant-cover journeys of membership 20000002 through view models and rendered
 * pages, and checks both what the pages show and what ends up in the app's store. Each test builds
 * its own TestApp and signs in through OpenMiasCoverage, which can edit the store's people array
 * first. The test then moves page by page, and each radio answer comes from a JS interop result
 * set up before the matching form is submitted. Current reads the top of NavigationHelper's shared
 * main stack, so each step relies on the previous command having pushed the expected view model.
 * Requests reads submitted family-cover or student-declaration records straight from the
 * membership's JSON.
 */
using System.Text.Json.Nodes;
using Bunit;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Dependant;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class DependantCoverTests
    {
        /// <summary>
        /// Checks the type of the view model last pushed on the shared navigation stack and returns
        /// it cast. It fails through Assert when another type is on top, and Last throws when the
        /// stack is empty.
        /// </summary>
        private static T Current<T>() => Assert.IsType<T>(NavigationHelper.MainNavigationStack.Last());

        /// <summary>Signs in to the membership with Mia (203, a student of 22) and opens her cover from the dashboard's alert.</summary>
        private static async Task<DependantCoverageViewModel> OpenMiasCoverage(TestApp app, Action<JsonArray> changePeople = null)
        {
            // The edit runs before sign-in, so the membership loaded at sign-in already carries
            // the change, such as the shifted birth date used in the last test.
            changePeople?.Invoke(app.Store.Memberships["20000002"]["people"].AsArray());
            // Signs in as person 201 of the membership. The dependant whose cover is opened is
            // 203.
            await app.SignIn("20000002", "Harbour#2026", 201);
            // The dashboard alert pushes the coverage view model, which Current then takes off the
            // stack. Initialize must run before its Show flags and Description are read.
            await app.Get<DashboardViewModel>().ViewDependantManagementAlertCommand.ExecuteAsync();
            var coverage = Current<DependantCoverageViewModel>();
            await coverage.Initialize();
            return coverage;
        }

        /// <summary>
        /// Returns an empty array when the membership has no list of that name yet. This lets
        /// Assert.Empty pass before any submission, and lets Assert.Single report a failure instead
        /// of throwing on null.
        /// </summary>
        private static JsonArray Requests(TestApp app, string name) => app.Store.Memberships["20000002"][name]?.AsArray() ?? new JsonArray();

        [Fact]
        public async Task AMemberContinuesFamilyCoverForAnAdultDependant()
        {
            using var app = new TestApp();
            await OpenMiasCoverage(app);
            // The page renders over the view model already on the stack, so OpenMiasCoverage must
            // run first.
            var coverage = app.Context.Render<DependantCoveragePage>();
            Assert.Contains("Mia Nguyen", coverage.Markup);
            await coverage.Find("form").SubmitAsync();

            // The setup must come before the submit, because the page reads the chosen radio
            // through getRadioValue with this group name. Answering false leads to the
            // family-cover question instead of the student declaration.
            app.Context.JSInterop.Setup<string>("getRadioValue", "isStillAStudent").SetResult("false");
            await app.Context.Render<StudentStatusPage>().Find("form").SubmitAsync();
            app.Context.JSInterop.Setup<string>("getRadioValue", "ContinueFamilyCover").SetResult("true");
            await app.Context.Render<DependantFamilyCoverPage>().Find("form").SubmitAsync();

            // Seven days ahead passes the not-in-the-past and 60-day rules that the last test
            // exercises, and a 22-year-old is far from the age limit.
            var start = DateTime.Today.AddDays(7);
            var date = app.Context.Render<DependantFamilyCoverDatePage>();
            // The field takes day/month/year text, while the stored request holds ISO
            // year-month-day, as the check below compares.
            AddPeopleTests.Field(date, "Cover start date").Change(start.ToString("dd/MM/yyyy"));
            await date.Find("form").SubmitAsync();

            var summary = app.Context.Render<DependantFamilyCoverSummaryPage>();
            Assert.Contains("Family Silver Hospital and Extras", summary.Markup);
            Assert.Contains("Sam Nguyen", summary.Markup);
            await summary.Find("form").SubmitAsync();

            var success = app.Context.Render<DependantFamilyCoverSuccessPage>();
            Assert.Contains($"continuing family cover for Mia from {start:d MMMM yyyy}", success.Markup);
            // Single proves that one submit stored exactly one record.
            var request = Assert.Single(Requests(app, "familyCoverRequests"));
            Assert.Equal(203, (int)request["personId"]);
            Assert.Equal(start.ToString("yyyy-MM-dd"), (string)request["coverStartDate"]);
        }

        [Fact]
        public async Task AStudentDeclarationNeedsTheInstitutionFullTimeStudyAndTheYearStudyConcludes()
        {
            using var app = new TestApp();
            // Runs the review command directly instead of rendering and submitting the coverage
            // page.
            await (await OpenMiasCoverage(app)).ReviewCoverCommand.ExecuteAsync();
            app.Context.JSInterop.Setup<string>("getRadioValue", "isStillAStudent").SetResult("true");
            await app.Context.Render<StudentStatusPage>().Find("form").SubmitAsync();
            var page = app.Context.Render<StudentDeclarationPage>();

            // An empty submit shows all four validation messages at once and stores nothing.
            await page.Find("form").SubmitAsync();

            Assert.Contains("Please enter the school or institution.", page.Markup);
            // The earliest accepted year is the current one.
            Assert.Contains($"Please enter the year study concludes, from {DateTime.Today.Year}", page.Markup);
            Assert.Contains("Only full-time students can be covered", page.Markup);
            Assert.Contains("You must confirm the declaration", page.Markup);
            Assert.Empty(Requests(app, "studentDeclarations"));

            AddPeopleTests.Field(page, "School or institution").Input("City University");
            AddPeopleTests.Field(page, "Year study concludes").Input((DateTime.Today.Year + 2).ToString());
            // Ids are copied into a list first because each Change re-renders the page, which
            // would leave elements from the earlier FindAll stale. Each box is then found again by
            // id.
            foreach (var box in page.FindAll("input[type=checkbox]").Select(box => box.Id).ToList())
            {
                page.Find($"[id='{box}']").Change(true);
            }
            await page.Find("form").SubmitAsync();

            var success = app.Context.Render<StudentDeclarationSuccessPage>();
            Assert.Contains("received Mia's student declaration", success.Markup);
            var declaration = Assert.Single(Requests(app, "studentDeclarations"));
            Assert.Equal(203, (int)declaration["personId"]);
            Assert.Equal("City University", (string)declaration["institution"]);
            // yearConcludes is stored as a number, not as text.
            Assert.Equal(DateTime.Today.Year + 2, (int)declaration["yearConcludes"]);
        }

        [Fact]
        public async Task TheCoverageOptionsFollowTheDependantsAgeAndStatus()
        {
            using var app = new TestApp();
            var mia = await OpenMiasCoverage(app);
            // The dependant opened from the alert is 203, a student aged 22, so only review is
            // offered.
            Assert.Equal(203, mia.Person.PersonId);
            Assert.True(mia.ShowReview);
            Assert.False(mia.ShowTransfer);
            Assert.Contains("student dependant", mia.Description);

            // Loads the signed-in membership's people so that other members can be handed to
            // Prepare directly.
            var people = (await app.Get<IDataService>().GetMembership(default)).People;
            // Neither dependant 204 nor the signed-in 201 gets review or transfer, and both fall
            // back to the callback message.
            foreach (var (personId, review, transfer) in new[] { (204, false, false), (201, false, false) })
            {
                var coverage = app.Get<DependantCoverageViewModel>();
                coverage.Prepare(people.Single(p => p.PersonId == personId));
                await coverage.Initialize();
                Assert.Equal((review, transfer, true), (coverage.ShowReview, coverage.ShowTransfer, coverage.ShowCallbackMessage));
            }

            // Index 2 of the people array is the dependant opened from the alert. Ageing them to
            // exactly 25 today turns review off and transfer on.
            app.Store.Memberships["20000002"]["people"][2]["birthDate"] = DateTime.Today.AddYears(-25).ToString("yyyy-MM-dd");
            // Prepare is not called here, yet Initialize yields the transfer case. The store edit
            // therefore reaches this view model without a fresh sign-in.
            var transferring = app.Get<DependantCoverageViewModel>();
            await transferring.Initialize();
            Assert.Equal((false, true, false), (transferring.ShowReview, transferring.ShowTransfer, transferring.ShowCallbackMessage));
            app.Context.JSInterop.Setup<string>("getRadioValue", "transferCover").SetResult("false");
            // The page renders against the current view model, so this one is set first. Answering
            // false to transferCover leads to end-cover with DirectFromCoveragePage set.
            NavigationHelper.SetCurrentViewModel(transferring);
            await app.Context.Render<DependantCoveragePage>().Find("form").SubmitAsync();
            Assert.True(Current<DependantEndCoverViewModel>().DirectFromCoveragePage);
        }

        [Fact]
        public async Task FamilyCoverStartsFromTodayWithinTheFundsDaysAndBeforeTheAgeLimit()
        {
            using var app = new TestApp();
            // The dependant turns 25 thirty days from today. A start 30 days out falls on the
            // birthday and is refused.
            var birthDate = DateTime.Today.AddYears(-25).AddDays(30);
            await (await OpenMiasCoverage(app, people => people[2]["birthDate"] = birthDate.ToString("yyyy-MM-dd"))).ReviewCoverCommand.ExecuteAsync();
            await Current<StudentStatusViewModel>().NotStudentCommand.ExecuteAsync();
            var familyCover = Current<DependantFamilyCoverViewModel>();
            // Choosing to end cover goes through the transfer view model. Its end-cover command
            // reaches the end-cover screen with DirectFromCoveragePage false, unlike the direct
            // path in the previous test.
            await familyCover.EndCoverCommand.ExecuteAsync();
            await Current<DependantTransferCoverViewModel>().EndCoverCommand.ExecuteAsync();
            Assert.Equal(("Mia's cover will end", false), (Current<DependantEndCoverViewModel>().Heading, Current<DependantEndCoverViewModel>().DirectFromCoveragePage));
            // familyCover is still held, so its continue command is run after the detour to reach
            // the date step.
            await familyCover.ContinueFamilyCoverCommand.ExecuteAsync();
            var date = Current<DependantFamilyCoverDateViewModel>();

            // Each invalid date sets its own error text and keeps the date view model on top, as
            // the check after the loop confirms.
            foreach (var (start, error) in new (DateTime?, string)[]
            {
                (null, "Please enter the date family cover starts."),
                (DateTime.Today.AddDays(-1), "Family cover can't start in the past."),
                (DateTime.Today.AddDays(30), "Family cover must start before Mia turns 25."),
            })
            {
                date.FamilyCoverDetails.CoverStartDate = start;
                await date.NextCommand.ExecuteAsync();
                Assert.Equal(error, date.CoverStartDateErrorText);
            }
            Assert.IsType<DependantFamilyCoverDateViewModel>(NavigationHelper.MainNavigationStack.Last());

            // Moving the birth date far back removes the age limit, so the 60-day rule is the one
            // that fails. Day 61 is one past that limit.
            date.FamilyCoverDetails.Person.BirthDate = new DateTime(2004, 8, 9);
            date.FamilyCoverDetails.CoverStartDate = DateTime.Today.AddDays(61);
            await date.NextCommand.ExecuteAsync();
            Assert.Equal("Family cover must start within 60 days.", date.CoverStartDateErrorText);

            // Today itself passes the not-in-the-past rule and moves on to the summary, which
            // shows the Family class.
            date.FamilyCoverDetails.CoverStartDate = DateTime.Today;
            await date.NextCommand.ExecuteAsync();
            Assert.Equal("Family", Current<DependantFamilyCoverSummaryViewModel>().MembershipClass);
        }
    }
}
