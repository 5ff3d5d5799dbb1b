/*
 * Tests the rebate declaration flow for member 20000002: once end to end through the rendered
 * pages, and otherwise through single view models prepared with a RebateDeclaration. One
 * declaration object is handed from step to step, each step filling its part, and the review page
 * sends the member to update pages that change only their own part. Field finds a text input by
 * its visible label, Prepared starts a view model on a declaration holding only the fetched
 * details, and Declared builds a complete one. Income tier choices come from a mocked
 * getRadioValue JS call.
 */
using System.Globalization;
using AngleSharp.Dom;
using Bunit;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.RebateDeclaration;
using MvvmCross.Navigation;
using Xunit;
using R = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Tests
{
    public class RebateDeclarationTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Three years ahead, so a Medicare expiry built from it is not expired on the day the
        /// tests run; MM/yyyy is the form the Medicare page takes.
        /// </summary>
        private static readonly string CardExpiry = DateTime.Today.AddYears(3).ToString("MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>The text field a page shows under this label.</summary>
        private static IElement Field<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
            page.Find($"[id='{page.FindAll("label").First(l => l.TextContent.Trim() == label).GetAttribute("for")}']");

        /// <summary>Submits the page's form and waits for the page it goes on to.</summary>
        private static void Submit<T>(IRenderedComponent<T> page, NavigationManager navigation, string path) where T : IComponent
        {
            page.Find("form").Submit();
            // The URI check is retried because navigation may finish a render or more after the
            // submit.
            page.WaitForAssertion(() => Assert.EndsWith(path, navigation.Uri), Wait);
        }

        private static async Task<T> Prepared<T>(TestApp app, RebateDeclaration declaration = null) where T : RebateDeclarationFlowViewModel
        {
            var viewModel = app.Get<T>();
            // With no declaration given, the view model starts from one holding only the details
            // fetched for the signed-in member.
            viewModel.Prepare(declaration ?? new RebateDeclaration { Details = await app.Get<IDataService>().GetRebateDeclarationDetails(default) });
            return viewModel;
        }

        /// <summary>A whole declaration for 20000002, as the flow's pages would build it.</summary>
        private static async Task<RebateDeclaration> Declared(TestApp app)
        {
            var details = await app.Get<IDataService>().GetRebateDeclarationDetails(default);
            // Tier 0 and a Medicare expiry from CardExpiry; the policy holder, phone and other
            // people are taken as fetched, so the review starts from a full declaration.
            return new RebateDeclaration
            {
                Details = details, PolicyHolder = details.PolicyHolder, PhoneNumber = details.PhoneNumber, DatePremiumReductionToCommence = DateTime.Today, TierId = 0,
                HomeAddress = new Address { Line1 = "5 Harbour St", Suburb = "Sydney", StateCode = "NSW", Postcode = "2000" },
                MedicareDetails = new RebateMedicareDetails { CardNumber = "3123456711", ReferenceNumber = 1, Name = "Sam Nguyen", ExpiryDate = CardExpiry, CardColour = "Green" },
                OtherPeople = details.OtherPeople,
            };
        }

        /// <summary>
        /// Walks the full flow on the rendered pages, changes the income tier from the review, and
        /// checks the new tier and the Medicare number on the details page after submitting.
        /// </summary>
        [Fact]
        public async Task AMemberDeclaresATierWithMedicareDetailsChangesTheIncomeOnReviewAndTheDetailsShowIt()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var navigation = app.Get<NavigationManager>();
            // The income pages read the chosen tier through getRadioValue on the radioTiers group;
            // the handle is kept so the answer can change later in the test.
            var radio = app.Context.JSInterop.Setup<string>("getRadioValue", "radioTiers");
            radio.SetResult("2");

            await app.Get<IMvxNavigationService>().Navigate<RebateDeclarationDetailsViewModel>();
            var details = app.Context.Render<RebateDeclarationDetailsPage>();
            // The member has no rebate registered yet, so the details page shows that message.
            details.WaitForAssertion(() => Assert.Contains(R.YouAreNotCurrentlyRegisteredRebate, details.Markup), Wait);
            Submit(details, navigation, "/rebatedeclaration/intro");
            Submit(app.Context.Render<RebateDeclarationIntroPage>(), navigation, "/rebatedeclaration/yourdetails");

            var yourDetails = app.Context.Render<RebateDeclarationYourDetailsPage>();
            // The policy holder's name comes prefilled from the fetched details; only the address
            // needs typing.
            Assert.Equal("Nguyen", Field(yourDetails, R.LastName).GetAttribute("value"));
            foreach (var (label, value) in new[] { (R.AddressLine1, "5 Harbour St"), (R.AddressSuburb, "Sydney"), (R.AddressState, "NSW"), (R.AddressPostcode, "2000") })
            {
                Field(yourDetails, label).Input(value);
            }
            Submit(yourDetails, navigation, "/rebatedeclaration/policydetails");
            Submit(app.Context.Render<RebateDeclarationPolicyDetailsPage>(), navigation, "/rebatedeclaration/medicare");

            var medicare = app.Context.Render<RebateDeclarationMedicarePage>();
            // These labels are literal text and must match the Medicare page's labels exactly, or
            // First in Field throws.
            foreach (var (label, value) in new[] { ("Medicare card number", "3123456711"), ("Reference number", "1"), ("Name on Medicare card", "Sam Nguyen"), ("Expiry date", CardExpiry) })
            {
                Field(medicare, label).Input(value);
            }
            // The card colour comes from the page's select, and its only checkbox is ticked.
            medicare.Find("select").Change("Green");
            medicare.Find("input[type=checkbox]").Change(true);
            Submit(medicare, navigation, "/rebatedeclaration/income");
            // The income page submits with the radio answering "2", which the review then shows as
            // Tier 2.
            Submit(app.Context.Render<RebateDeclarationIncomePage>(), navigation, "/rebatedeclaration/otherpeople");
            var otherPeople = app.Context.Render<RebateDeclarationOtherPeoplePage>();
            // Ella, at 26, is no longer a dependant child.
            otherPeople.FindAll("input[type=checkbox]")[3].Change(false);
            Submit(otherPeople, navigation, "/rebatedeclaration/review");

            var review = app.Context.Render<RebateDeclarationReviewPage>();
            Assert.Contains("Tier 2", review.Markup);
            review.Find("button[aria-label='Edit Income']").Click();
            // The radio's answer is changed before the update form is submitted, so the update
            // records tier 1.
            radio.SetResult("1");
            var update = app.Context.Render<RebateDeclarationUpdateIncomePage>();
            update.Find("form").Submit();
            // The wait ends once the declaration shared with the review holds tier 1.
            update.WaitForAssertion(() => Assert.Equal(1, update.Instance.ViewModel.Declaration.TierId), Wait);
            // The review was rendered before the update and is re-rendered by hand to show the
            // changed tier.
            review.Render();
            Assert.Contains("Tier 1", review.Markup);
            Assert.Contains("3123456711", review.Markup);
            review.Find("input[type=checkbox]").Change(true);
            Submit(review, navigation, "/rebatedeclaration/success");

            await app.Get<IMvxNavigationService>().Navigate<RebateDeclarationDetailsViewModel>();
            var after = app.Context.Render<RebateDeclarationDetailsPage>();
            // After success, the details page shows tier 1 with its family threshold and rate,
            // along with the Medicare number.
            after.WaitForAssertion(() => Assert.Contains("Tier 1 ($205,001 to $239,000: 16.192% rebate)", after.Markup), Wait);
            Assert.Contains("3123456711", after.Markup);
        }

        /// <summary>
        /// Checks the tier lists for a family and a single policy, a tier choice outside the list,
        /// and that an income update needs the acceptance tick.
        /// </summary>
        [Fact]
        public async Task TheTiersAreSingleOrFamilyThresholdsWithTheRebateForTheOldestPersonsAge()
        {
            using var app = new TestApp();
            // Changed before any sign-in: the first person of member 10000001 is made 66, which
            // matters only once that member signs in later.
            app.Store.Memberships["10000001"]["people"][0]["birthDate"] = DateTime.Today.AddYears(-66).ToString("yyyy-MM-dd");
            await app.SignIn("20000002", "Harbour#2026", 201);
            var family = await Prepared<RebateDeclarationIncomeViewModel>(app);
            Assert.Equal(R.RebateFamilyIncomeDisclaimer, family.Disclaimer);
            Assert.Equal(new[] { "$205,000 or less: 24.288% rebate", "$205,001 to $239,000: 16.192% rebate", "$239,001 to $319,000: 8.095% rebate", "$319,001 or more: 0% rebate" },
                family.Tiers.Select(tier => tier.Description));
            // There is no tier 7, so the choice is refused and the declaration's tier stays unset.
            await family.NextWithTierCommand.ExecuteAsync(7);
            Assert.Equal(R.PleaseSelectAnOption, family.ErrorText);
            Assert.Null(family.Declaration.TierId);

            // Signing in again on the same app switches to member 10000001, whose tiers use single
            // thresholds with higher rates than the family's.
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var single = await Prepared<RebateUpdateIncomeViewModel>(app);
            Assert.Equal(new[] { "$101,000 or less: 28.337% rebate", "$101,001 to $118,000: 20.24% rebate", "$118,001 to $158,000: 12.143% rebate", "$158,001 or more: 0% rebate" },
                single.Tiers.Select(tier => tier.Description));
            // The single member's current tier is preselected.
            Assert.Equal(1, single.SelectedTier);
            await single.UpdateWithTierCommand.ExecuteAsync(2);
            // Without the acceptance tick the update is refused with its message.
            Assert.Equal(R.RebateDeclarationAcceptRequired, single.HasAcceptedErrorMessage);
            single.HasAccepted = true;
            await single.UpdateWithTierCommand.ExecuteAsync(2);

            // A successful update returns to the details view model, which shows the success
            // message and the new tier once initialized.
            var details = Assert.IsType<RebateDeclarationDetailsViewModel>(NavigationHelper.MainNavigationStack.Last());
            await details.Initialize();
            Assert.True(details.ShowUpdateSuccessMessage);
            Assert.Equal("Tier 2 ($118,001 to $158,000: 12.143% rebate)", details.CurrentIncomeTier.Formatted);
        }

        /// <summary>
        /// Checks every Medicare field's rule in one pass, then an expired card, then a valid entry
        /// that moves on to the income step.
        /// </summary>
        [Fact]
        public async Task MedicareDetailsNeedAValidNumberReferenceNameExpiryColourAndTheEligibilityTick()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var medicare = await Prepared<RebateDeclarationMedicareViewModel>(app);
            (medicare.CardNumber, medicare.ReferenceNumber, medicare.Name, medicare.ExpiryDate) = ("3123456701", "0", " ", "13/2030");

            // The number differs from the later valid one only in its ninth digit. Reference 0, a
            // blank name and month 13 each fail, and the colour and tick were never set, so all
            // six messages appear together.
            await medicare.NextCommand.ExecuteAsync();
            Assert.Equal(new[] { R.RebateMedicareNumberInvalid, R.RebateMedicareReferenceInvalid, R.RebateMedicareNameRequired, R.RebateMedicareExpiryInvalid, R.RebateMedicareColourRequired, R.RebateMedicareEligibleRequired },
                new[] { medicare.CardNumberErrorMessage, medicare.ReferenceNumberErrorMessage, medicare.NameErrorMessage, medicare.ExpiryDateErrorMessage, medicare.CardColourErrorMessage, medicare.HasAcceptedErrorMessage });
            // Last month is well formed but already past, which gives the expired message.
            medicare.ExpiryDate = DateTime.Today.AddMonths(-1).ToString("MM/yyyy", CultureInfo.InvariantCulture);
            await medicare.NextCommand.ExecuteAsync();
            Assert.Equal(R.RebateMedicareExpired, medicare.ExpiryDateErrorMessage);
            // A failed Next leaves the declaration's Medicare details unset and pushes no page.
            Assert.Null(medicare.Declaration.MedicareDetails);
            Assert.Empty(NavigationHelper.MainNavigationStack);

            (medicare.CardNumber, medicare.ReferenceNumber, medicare.Name, medicare.ExpiryDate, medicare.CardColour, medicare.HasAccepted) = ("3123 45671 1", "2", "Sam Nguyen", CardExpiry, "Blue", true);
            // Spaces in the card number are dropped before it is stored, and the reference is
            // stored as the integer 2.
            await medicare.NextCommand.ExecuteAsync();
            Assert.Equal("3123456711", medicare.Declaration.MedicareDetails.CardNumber);
            Assert.Equal(2, medicare.Declaration.MedicareDetails.ReferenceNumber);
            Assert.IsType<RebateDeclarationIncomeViewModel>(NavigationHelper.MainNavigationStack.Last());
        }

        /// <summary>
        /// Checks each other person's names, birth date and gender, and the age limit for dependant
        /// children.
        /// </summary>
        [Fact]
        public async Task EachOtherPersonNeedsNamesAPastBirthDateAndAGenderAndADependantChildMustBeUnder25()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var others = await Prepared<RebateDeclarationOtherPeopleViewModel>(app);
            // The people come in the order of the fetched details, with Ella fourth.
            Assert.Equal(new[] { "Chris Nguyen", "Mia Nguyen", "Leo Nguyen", "Ella Nguyen" }, others.RebatePeople.Select(person => person.Name));
            var (chris, mia, ella) = (others.RebatePeople[0], others.RebatePeople[1], others.RebatePeople[3]);
            (chris.GivenName, chris.Gender, mia.DateOfBirth) = ("", null, DateTime.Today.AddDays(1));

            // Chris lacks a given name and a gender, Mia's birth date is tomorrow, and Ella is
            // marked as a dependant past 25. All are reported at once and nothing is stored.
            await others.NextCommand.ExecuteAsync();
            Assert.Equal(R.RebateGivenNameRequired, chris.GivenNameErrorText);
            Assert.Equal(R.RebateGenderRequired, chris.GenderErrorText);
            Assert.Equal(R.RebateDateOfBirthRequired, mia.DateOfBirthErrorText);
            Assert.Equal(string.Format(R.RebateDependantChildTooOld, 25), ella.DateOfBirthErrorText);
            Assert.Null(others.Declaration.OtherPeople);

            (chris.GivenName, chris.Gender, mia.DateOfBirth, ella.IsDependant) = ("Chris", "Male", new DateTime(2004, 8, 9), false);
            await others.NextCommand.ExecuteAsync();
            // Marking Ella as not a dependant clears her age error while her birth date stays the
            // same.
            Assert.Null(ella.DateOfBirthErrorText);
            // All four people are stored on the declaration, not only the ones that were fixed.
            Assert.Equal(4, others.Declaration.OtherPeople.Count);
            Assert.IsType<RebateDeclarationReviewViewModel>(NavigationHelper.MainNavigationStack.Last());
        }

        /// <summary>
        /// Checks that each update page changes only its own part of the review, and only when its
        /// Update command runs.
        /// </summary>
        [Fact]
        public async Task AnUpdatePageChangesOnlyItsPartOfTheReviewAndOnlyWhenUpdated()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var review = await Prepared<RebateDeclarationReviewViewModel>(app, await Declared(app));
            // The review's parts are held from before the updates, to show which are replaced and
            // which stay the same objects.
            var (holder, address, others) = (review.PolicyHolder, review.HomeAddress, review.OtherPeople);

            await review.UpdateMedicareDetailsCommand.ExecuteAsync();
            var medicare = Assert.IsType<RebateDeclarationUpdateMedicareViewModel>(NavigationHelper.MainNavigationStack.Last());
            medicare.CardNumber = "4123456721";
            // Editing on the update page alone leaves the review unchanged.
            Assert.Equal("3123456711", review.MedicareDetails.CardNumber);
            await medicare.UpdateCommand.ExecuteAsync();
            Assert.Equal("4123456721", review.MedicareDetails.CardNumber);

            await review.UpdateYourDetailsCommand.ExecuteAsync();
            var yourDetails = Assert.IsType<RebateDeclarationUpdateYourDetailsViewModel>(NavigationHelper.MainNavigationStack.Last());
            yourDetails.HomeAddress.Suburb = "Manly";
            await yourDetails.UpdateCommand.ExecuteAsync();

            Assert.Equal("Manly", review.HomeAddress.Suburb);
            // The address held from before still reads Sydney while the review shows Manly, so the
            // update put a different address object on the review.
            Assert.Equal("Sydney", address.Suburb);
            Assert.Equal(holder.FullName, review.PolicyHolder.FullName);
            // Neither update touched the other people, which remain the same list object.
            Assert.Same(others, review.OtherPeople);
            Assert.Equal("4123456721", review.MedicareDetails.CardNumber);
            // The tier set in Declared stays 0.
            Assert.Equal(0, review.IncomeTier.TierId);
        }

        /// <summary>
        /// Checks the final declaration tick, and where the flow goes when the fund refuses an
        /// online update.
        /// </summary>
        [Fact]
        public async Task SubmittingNeedsTheDeclarationTickAndADeclarationTheFundRefusesGoesToTheErrorPage()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            // Marks the member's rebate as not updatable online before the review is prepared.
            app.Store.Memberships["20000002"]["rebate"]["canUpdateOnline"] = false;
            var review = await Prepared<RebateDeclarationReviewViewModel>(app, await Declared(app));

            // Without the tick, submit stops at the validation message and pushes nothing.
            await review.SubmitCommand.ExecuteAsync();
            Assert.Equal(R.RebateDeclarationAcceptRequired, review.RebateDeclarationAcceptedErrorMessage);
            Assert.Empty(NavigationHelper.MainNavigationStack);

            review.RebateDeclarationAccepted = true;
            await review.SubmitCommand.ExecuteAsync();
            // The refused submission lands on the error page, and the stored tier stays unset.
            Assert.EndsWith("/rebatedeclaration/error", app.Get<NavigationManager>().Uri);
            Assert.Null(app.Store.Memberships["20000002"]["rebate"]["tierId"]);
        }
    }
}
