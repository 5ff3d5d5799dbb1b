/*
 * Drives the add-people flow end to end, both through its bUnit-rendered pages and through its
 * view models. A relationship question picks which details page follows, the details lead to a
 * summary, and a review page submits everyone to the store. Tests either submit page forms or call
 * a view model's NextCommand, then read the newest entry of NavigationHelper.MainNavigationStack
 * to see where the flow went. The relationship view model's Request is the object the later pages
 * fill in, so a change made on one page shows on the next. Each test builds its own TestApp and
 * signs in before starting the flow.
 */
using AngleSharp.Dom;
using Bunit;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Membership.AddPeople;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class AddPeopleTests
    {
        /// <summary>
        /// Upper bound for WaitForAssertion retries, used where a submit finishes asynchronously
        /// and the markup changes only later.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>The input or list of the text field with this label.</summary>
        internal static IElement Field<T>(IRenderedComponent<T> page, string label) where T : IComponent
        {
            // Takes the last label whose trimmed text matches, so if a page repeats a label the
            // field furthest down is used; Last throws when no label matches, which fails the test
            // at the lookup.
            var id = page.FindAll("label").Last(l => l.TextContent.Trim() == label).Id;
            // Matches either an input or a select through aria-labelledby, so one helper serves
            // text boxes and drop-downs; bUnit's Find throws when neither exists.
            return page.Find($"input[aria-labelledby='{id}'],select[aria-labelledby='{id}']");
        }

        /// <summary>
        /// Fills the fields the details pages share. Selects and the date are set with Change and
        /// the two name boxes with Input; the last name is always Citizen, so Jo becomes Jo Citizen
        /// in later checks.
        /// </summary>
        private static void EnterPerson<T>(IRenderedComponent<T> page, string relationship, string gender, string title, string firstName, DateTime birthDate) where T : IComponent
        {
            Field(page, "Relationship").Change(relationship);
            Field(page, "Gender").Change(gender);
            Field(page, "Title").Change(title);
            Field(page, "First name").Input(firstName);
            Field(page, "Last name").Input("Citizen");
            // The date goes in as day/month/year text, e.g. 2 March 1988 becomes 02/03/1988.
            Field(page, "Date of birth").Change(birthDate.ToString("dd/MM/yyyy"));
        }

        /// <summary>
        /// Signs in and returns an initialized relationship question view model taken from the
        /// container rather than reached by navigation; its Request is what the later steps share.
        /// </summary>
        private static async Task<RelationshipQuestionViewModel> StartFlow(TestApp app)
        {
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var question = app.Get<RelationshipQuestionViewModel>();
            await question.Initialize();
            return question;
        }

        /// <summary>
        /// Fails the test unless the newest navigation entry is a T, and returns it typed so the
        /// test can drive that view model next.
        /// </summary>
        private static T Current<T>() => Assert.IsType<T>(NavigationHelper.MainNavigationStack.Last());

        [Fact]
        public async Task AMemberAddsAPartnerAndANewbornWhoThenAreOnTheMembership()
        {
            using var app = new TestApp();
            NavigationHelper.SetCurrentViewModel(await StartFlow(app));
            // The question page reads the chosen radio through JS interop, which bUnit cannot run,
            // so the call for the radioCovers group is stubbed to answer SpousePartner for the
            // first person.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioCovers").SetResult("SpousePartner");
            var question = app.Context.Render<RelationshipQuestionPage>();
            // The question page offers the newborn option before anything is chosen.
            Assert.Contains("A newborn under 12 months", question.Markup);
            question.Find("form").Submit();

            var partner = app.Context.Render<SpousePartnerPage>();
            EnterPerson(partner, "Spouse", "Female", "Ms", "Jo", new DateTime(1988, 3, 2));
            partner.Find("form").Submit();

            var summary = app.Context.Render<SummaryOfNewPersonPage>();
            Assert.Contains("Jo Citizen", summary.Markup);
            // The stub is swapped to NewBorn before the link back to the question is followed, so
            // the second submit leads to the newborn page.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioCovers").SetResult("NewBorn");
            summary.Find("a.link").Click();
            app.Context.Render<RelationshipQuestionPage>().Find("form").Submit();

            var newborn = app.Context.Render<NewBornDetailPage>();
            // Two months before today keeps the baby under the 12-month newborn limit; the same
            // date is used as the cover start.
            var born = DateTime.Today.AddMonths(-2);
            EnterPerson(newborn, "Daughter", "Female", "Miss", "Ava", born);
            Field(newborn, "Cover start date").Change(born.ToString("dd/MM/yyyy"));
            newborn.Find("input[id='1']").Change("Yes");
            newborn.Find("form").Submit();

            var medicare = app.Context.Render<MedicareDetailsPage>();
            Field(medicare, "Medicare card number").Input("2123 45670 1");
            Field(medicare, "Individual reference number").Input("3");
            // Expiry is typed as month/year two years ahead, so it is in the future whenever the
            // test runs.
            Field(medicare, "Expiry date").Input(DateTime.Today.AddYears(2).ToString("MM/yyyy"));
            Field(medicare, "Card colour").Change("Green");
            Field(medicare, "Name on Medicare card").Input("Ava Citizen");
            medicare.Find("form").Submit();

            summary = app.Context.Render<SummaryOfNewPersonPage>();
            Assert.Contains("Ava Citizen", summary.Markup);
            summary.Find("form").Submit();
            // The review view model reached by submitting the summary is initialized here, before
            // its page renders.
            await Current<AddPeopleReviewViewModel>().Initialize();

            var review = app.Context.Render<AddPeopleReviewPage>();
            // With a partner and a child added, the review offers the Family class.
            Assert.Contains("Family", review.Markup);
            // The first submit, with no eligibility answer and no declaration, must show both
            // messages.
            review.Find("form").Submit();
            review.WaitForAssertion(() =>
            {
                Assert.Contains(Resources.AddPeoplePleaseConfirmEligibility, review.Markup);
                Assert.Contains(Resources.YouMustConfirmTheDeclaration, review.Markup);
            }, Wait);
            // The store still holds only the one existing person: nothing is written until the
            // review is confirmed.
            Assert.Single(app.Store.Memberships["10000001"]["people"].AsArray());
            review.Find("input[id='1']").Change("Yes");
            // The declaration is the last checkbox on the review.
            review.FindAll("input[type=checkbox]").Last().Change(true);
            review.Find("form").Submit();

            // The success text appears only after the save; the membership is then read back
            // through IDataService rather than from the markup.
            review.WaitForAssertion(() => Assert.Contains("Back to people covered", review.Markup), Wait);
            var people = (await app.Get<IDataService>().GetMembership(default)).People;
            // Jo joins today as a partner, Ava is a dependant with the birth date typed, and the
            // stored plan class becomes Family.
            Assert.Contains(people, p => p.FullName == "Jo Citizen" && p.IsPartner && p.JoinDate == DateTime.Today);
            Assert.Contains(people, p => p.FullName == "Ava Citizen" && p.IsDependant && p.BirthDate == born);
            Assert.Equal("Family", (string)app.Store.Memberships["10000001"]["plan"]["productRate"]["membershipClass"]["description"]);
        }

        [Fact]
        public async Task TheRelationshipAnswerPicksTheDetailsPage()
        {
            using var app = new TestApp();
            var question = await StartFlow(app);

            // The same question view model is reused for all three types, so each NextCommand
            // pushes on top of the last page and only the newest entry is checked.
            foreach (var (type, page) in new[]
            {
                (AddPeopleType.SpousePartner, typeof(SpousePartnerViewModel)),
                (AddPeopleType.Dependant, typeof(DependantDetailViewModel)),
                (AddPeopleType.NewBorn, typeof(NewBornDetailViewModel)),
            })
            {
                question.SelectedType = type;
                await question.NextCommand.ExecuteAsync();
                Assert.IsType(page, NavigationHelper.MainNavigationStack.Last());
                // NextCommand also stamps the chosen type on the Request's new person.
                Assert.Equal(type, question.Request.NewPerson.AddPeopleType);
            }
        }

        [Fact]
        public async Task AMissingNameOrAnOutOfRangeBirthDateKeepsThePersonOnTheirPage()
        {
            using var app = new TestApp();
            var question = await StartFlow(app);
            question.SelectedType = AddPeopleType.SpousePartner;
            await question.NextCommand.ExecuteAsync();
            var page = app.Context.Render<SpousePartnerPage>();

            // Submitting the empty partner form must give the first-name and birth-date messages
            // and leave the partner view model on top.
            page.Find("form").Submit();

            Assert.Contains("Please enter their first name.", page.Markup);
            Assert.Contains("Please enter their date of birth.", page.Markup);
            Assert.IsType<SpousePartnerViewModel>(NavigationHelper.MainNavigationStack.Last());

            // A newborn is under the newborn age; a dependant under the dependant age, and one of 21
            // or more who studies full time goes on to the student declaration.
            question.SelectedType = AddPeopleType.NewBorn;
            await question.NextCommand.ExecuteAsync();
            var newborn = Current<NewBornDetailViewModel>();
            // Exactly 12 months old is refused: the limit is strictly under 12 months.
            newborn.NewPerson.BirthDate = DateTime.Today.AddMonths(-12);
            await newborn.NextCommand.ExecuteAsync();
            Assert.Equal("Newborns must be under 12 months of age", newborn.DOBErrorMessage);

            question.SelectedType = AddPeopleType.Dependant;
            await question.NextCommand.ExecuteAsync();
            var dependant = Current<DependantDetailViewModel>();
            var person = dependant.NewPerson;
            (person.RelationshipTypeText, person.GenderText, person.TitleText, person.GivenName, person.Surname) = ("Son", "Male", "Mr", "Max", "Citizen");
            // Exactly 25 is refused the same way; at 22 with IsStudent set the student field shows
            // and NextCommand moves on to the student declaration.
            person.BirthDate = DateTime.Today.AddYears(-25);
            await dependant.NextCommand.ExecuteAsync();
            Assert.Equal("Dependants must be under 25.", dependant.DOBErrorMessage);

            person.BirthDate = DateTime.Today.AddYears(-22);
            person.IsStudent = true;
            Assert.True(dependant.ShowStudentField);
            await dependant.NextCommand.ExecuteAsync();
            var declaration = Current<StudentDeclarationViewModel>();
            // The third input on the declaration page is the year; typing into it writes straight
            // to the shared person's StudentYearText.
            var year = app.Context.Render<MobileHealthFund.Web.Pages.Membership.AddPeople.StudentDeclarationPage>().FindAll("input")[2];
            Assert.False(year.HasAttribute("readonly"));
            year.Input("2025");
            Assert.Equal("2025", person.StudentYearText);
            // Without an institution the declaration stays put with a school message and an
            // ErrorText; adding the institution and accepting the term lets it reach the summary.
            await declaration.NextCommand.ExecuteAsync();
            Assert.Equal("Please enter the school or institution.", declaration.SchoolErrorMessage);
            Assert.NotNull(declaration.ErrorText);
            person.StudentDeclarationInstitution = "City University";
            declaration.HasAcceptedTerm = true;
            await declaration.NextCommand.ExecuteAsync();
            Assert.IsType<SummaryOfNewPersonViewModel>(NavigationHelper.MainNavigationStack.Last());
        }

        [Fact]
        public async Task AMedicareNumberMustBeAValidCardNumber()
        {
            using var app = new TestApp();
            var question = await StartFlow(app);
            // Every Medicare field but the card number is filled in, so only the number decides
            // whether the page accepts it.
            question.Request.NewPerson = new AddMembershipPeoplePerson
            {
                HaveMedicare = true, MedicareCardReferenceNumber = "1", MedicareExpiryDate = DateTime.Today.ToString("MM/yyyy"),
                MedicareCardColor = "Blue", MedicareCardMemberName = "A Citizen",
            };
            var medicare = app.Get<MedicareDetailsViewModel>();
            medicare.Prepare(question.Request);

            // A wrong check digit, an issue number of 0, and a digit short.
            foreach (var number in new[] { "2123456711", "2123456700", "212345670", "2123 45670 1" })
            {
                medicare.NewPerson.MedicareCardNumber = number;
                await medicare.NextCommand.ExecuteAsync();
                // Only the spaced form is 12 characters, so it alone must pass; the others, of 10,
                // 10 and 9 characters, must each leave a message.
                Assert.Equal(number.Length == 12, medicare.MedicareCardNumberErrorMessage == null);
            }
            // A refused number navigates nowhere, so the stack holds just the summary pushed by
            // the one accepted number.
            Assert.IsType<SummaryOfNewPersonViewModel>(Assert.Single(NavigationHelper.MainNavigationStack));
        }

        [Fact]
        public async Task APersonCanBeEditedOrDeletedOnTheSummaryBeforeSubmitting()
        {
            using var app = new TestApp();
            var question = await StartFlow(app);
            var request = question.Request;
            foreach (var name in new[] { "Jo", "Max" })
            {
                // Two partners are queued directly on the request, the first also being the person
                // under edit.
                request.People.Add(new AddMembershipPeoplePerson
                {
                    AddPeopleType = AddPeopleType.SpousePartner, RelationshipTypeText = "Spouse", GenderText = "Female", TitleText = "Ms",
                    GivenName = name, Surname = "Citizen", BirthDate = new DateTime(1990, 1, 1), EffectiveDate = DateTime.Today,
                });
            }
            request.NewPerson = request.People[0];
            var summary = app.Get<SummaryOfNewPersonViewModel>();
            summary.Prepare(request);
            NavigationHelper.SetCurrentViewModel(summary);
            var page = app.Context.Render<SummaryOfNewPersonPage>();

            // The button at index 3 removes Max, the second person.
            page.FindAll(".container-div .buttons button")[3].Click();
            Assert.DoesNotContain("Max Citizen", page.Markup);

            // The first button opens Jo's details on the partner page for editing.
            page.FindAll(".container-div .buttons button")[0].Click();
            var edit = app.Context.Render<SpousePartnerPage>();
            Field(edit, "First name").Input("Joanne");
            edit.Find("form").Submit();

            // After saving the edit the summary lists only Joanne Citizen: Max stays removed and
            // Jo is not listed twice.
            Assert.Equal(new[] { "Joanne Citizen" }, Current<SummaryOfNewPersonViewModel>().ListOfPerson.Select(p => p.GetFullName()));
            await Current<SummaryOfNewPersonViewModel>().NextCommand.ExecuteAsync();
            var review = Current<AddPeopleReviewViewModel>();
            await review.Initialize();
            (review.AllMembersEligibleForMedicare, review.HasAcceptedTerm) = (true, true);
            await review.NextCommand.ExecuteAsync();
            // ErrorText is shown as the failure message if the update did not succeed.
            Assert.True(review.SuccessUpdated, review.ErrorText);
            var people = app.Store.Memberships["10000001"]["people"].AsArray();
            // The stored people end as the existing member followed by Joanne; Max, deleted on the
            // summary, never reaches the store.
            Assert.Equal(new[] { "Alex", "Joanne" }, people.Select(p => (string)p["givenName"]));
        }
    }
}
