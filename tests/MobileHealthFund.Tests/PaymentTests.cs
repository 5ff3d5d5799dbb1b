/*
 * Drives the payment flow for member 20000002 in two ways: by rendering the bUnit pages and moving
 * between them through their forms, and by preparing view models directly and running their
 * commands. Each test signs in on a fresh TestApp. It then either follows NavigationManager.Uri
 * after each form submit or reads NavigationHelper.MainNavigationStack to see which view model was
 * pushed. Expected amounts and dates are worked from the seeded plan, so they move with today's
 * date. A card is declined in one test and approved in another, where the store's gateway has
 * Approve set.
 */
using System.Globalization;
using Bunit;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Payment;
using Xunit;
using R = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Tests
{
    public class PaymentTests
    {
        /// <summary>
        /// Upper bound for each WaitForAssertion, which reruns its assertion on every render until
        /// it passes or this much time has passed.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>The seeded plan of 20000002: $412.80 a fortnight, paid to 20 days from today.</summary>
        private static readonly DateTime PaidTo = DateTime.Today.AddDays(20);

        /// <summary>
        /// Formats a date the way the pages print it: day without a leading zero, full month name,
        /// four-digit year. The invariant culture keeps the month name the same on any machine
        /// locale.
        /// </summary>
        private static string Day(DateTime date) => date.ToString("d MMMM yyyy", CultureInfo.InvariantCulture);

        /// <summary>Submits the page's form and waits for the page it goes on to.</summary>
        private static void Submit<T>(IRenderedComponent<T> page, NavigationManager navigation, string path) where T : IComponent
        {
            page.Find("form").Submit();
            // Navigation can finish a render or more after the submit, so the URI check is retried
            // until it ends with the expected path, failing after Wait.
            page.WaitForAssertion(() => Assert.EndsWith(path, navigation.Uri), Wait);
        }

        /// <summary>
        /// Prepare hands the PaymentModel to the view model before Initialize runs, the same order
        /// the approved-payment test uses for the summary view model.
        /// </summary>
        private static async Task<TViewModel> Prepared<TViewModel>(TestApp app, PaymentModel model) where TViewModel : PaymentAmountBaseViewModel
        {
            var viewModel = app.Get<TViewModel>();
            viewModel.Prepare(model);
            await viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// Walks the whole card flow through the rendered pages and ends in a decline, after which
        /// the paid-to date must be unchanged and no charge recorded.
        /// </summary>
        [Fact]
        public async Task AMemberPicksAPaidToDateSeesTheAmountAndTheGatewayDeclinesTheCard()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var navigation = app.Get<NavigationManager>();
            // The intro page reads the chosen option through the getRadioValue JS call on the
            // radioPayment group; answering "1" is what sends this test to the pay-by-date page.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioPayment").SetResult("1");

            var intro = app.Context.Render<PaymentIntroPage>();
            // The plan loads asynchronously, so the test waits for the current paid-to date to
            // appear before submitting.
            intro.WaitForAssertion(() => Assert.Contains(Day(PaidTo), intro.Markup), Wait);
            Submit(intro, navigation, "/payment/bydate");

            var byDate = app.Context.Render<PaymentByDatePage>();
            // A date exactly 14 days past the paid-to date buys one fortnight, so the amount shown
            // must be the fortnightly $412.80; the date is typed in dd/MM/yyyy form.
            byDate.Find("input").Change(PaidTo.AddDays(14).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
            byDate.WaitForAssertion(() => Assert.Contains(">$412.80<", byDate.Markup), Wait);
            Submit(byDate, navigation, "/payment/creditcard");

            var card = app.Context.Render<PaymentCreditCardPage>();
            string[] details = { "Sam Nguyen", "4111 1111 1111 1111", "12/30", "123" };
            // Inputs are filled by position, so this order (holder name, number, expiry, CVV) must
            // match the order of the inputs on the card page.
            for (var i = 0; i < details.Length; i++)
            {
                card.FindAll("input")[i].Input(details[i]);
            }
            Submit(card, navigation, "/payment/summary");

            var summary = app.Context.Render<PaymentSummaryPage>();
            // The summary shows only the last four digits, with the rest masked in groups of four.
            summary.WaitForAssertion(() => Assert.Contains("XXXX XXXX XXXX 1111", summary.Markup), Wait);
            summary.FindAll("input[type=checkbox]").Last().Change(true);
            Submit(summary, navigation, "/payment/unsuccessful");

            var unsuccessful = app.Context.Render<PaymentUnsuccessfulPage>();
            Assert.Contains("Your card issuer declined this payment.", unsuccessful.Markup);
            // After the decline the stored plan still holds the original paid-to date, kept in
            // yyyy-MM-dd form.
            Assert.Equal(PaidTo.ToString("yyyy-MM-dd"), (string)app.Store.Memberships["20000002"]["plan"]["datePaidTo"]);
            Assert.Empty(app.Store.Gateway.Charges);
        }

        /// <summary>
        /// Runs an approved payment straight through PaymentSummaryViewModel without rendering
        /// pages, then checks the stored plan, the receipt text and the receipt address.
        /// </summary>
        [Fact]
        public async Task AnApprovedPaymentMovesThePaidToDateAndShowsItsReceipt()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            app.Store.Gateway.Approve = true;
            // The model holds what the earlier pages would have gathered: one fortnight's premium,
            // paying the plan 14 days past its current paid-to date.
            var model = new PaymentModel
            {
                Plan = await app.Get<IDataService>().GetPlan(default),
                IsPayByAmount = true, Amount = 412.80m, NewPaidTo = PaidTo.AddDays(14),
                CardHolderName = "Sam Nguyen", CardNumber = "4111111111111111", CardExpiryDate = "12/30", CardCvv = "123",
            };
            var summary = app.Get<PaymentSummaryViewModel>();
            summary.Prepare(model);
            await summary.Initialize();
            summary.HasAcceptedTerms = true;
            summary.SendEmail = true;

            await summary.SubmitCommand.ExecuteAsync();

            Assert.Null(summary.ErrorText);
            // The reference text is the receipt resource filled in with the receipt number from
            // the payment result.
            Assert.Equal(string.Format(R.PaymentReceiptText, summary.PaymentResultResponse.ReceiptNumber), summary.ReferenceText);
            var plan = await app.Get<IDataService>().GetPlan(default);
            Assert.Equal(PaidTo.AddDays(14), plan.DatePaidTo);
            Assert.Equal(412.80m, plan.LastPayment.Amount);
            // With SendEmail set, the first stored payment records the address the receipt goes
            // to.
            Assert.Equal("sam.nguyen@example.com", (string)app.Store.Memberships["20000002"]["payments"][0]["emailReceiptTo"]);
            // A successful payment must not push the unsuccessful page.
            Assert.DoesNotContain(NavigationHelper.MainNavigationStack, vm => vm is PaymentUnsuccessfulViewModel);
        }

        /// <summary>
        /// Runs the pay-by-amount rules on PaymentAmountViewModel: one day's premium at least, no
        /// more than pays the plan 12 months ahead, and a valid dollar figure.
        /// </summary>
        [Fact]
        public async Task AnAmountMustBeAtLeastOneDaysPremiumAndNoMoreThanPaysTwelveMonthsAhead()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var amount = await Prepared<PaymentAmountViewModel>(app, new PaymentModel());
            var maximum = amount.Model.MaximumPaymentAmount;

            amount.PaymentAmount = "$10";
            await amount.NextCommand.ExecuteAsync();
            // One day's premium is 412.80 / 14 = 29.4857…, rounded up to 29.49, which the message
            // names; $10 is below it.
            Assert.Equal(string.Format(R.PaymentAmountTooSmall, "29.49"), amount.PaymentAmountErrorMessage);

            // One cent over the maximum cannot be turned into a paid-to date, so NewPaidTo stays
            // null and the 12-month limit message is shown instead.
            amount.PaymentAmount = "$" + (maximum.Amount + 0.01m).ToString(CultureInfo.InvariantCulture);
            await amount.CalculatePaidToDateCommand.ExecuteAsync();
            Assert.Null(amount.NewPaidTo);
            Assert.Contains(Day(DateTime.Today.AddMonths(12)), amount.MaximumMonthsMessage);
            await amount.NextCommand.ExecuteAsync();
            // The too-large message prints the maximum with thousands separators and two decimals.
            Assert.Equal(string.Format(R.PaymentAmountTooLarge, maximum.Amount.ToString("#,##0.00", CultureInfo.InvariantCulture)), amount.PaymentAmountErrorMessage);

            // A third decimal place gives the required-amount message rather than a range error.
            amount.PaymentAmount = "$12.345";
            await amount.NextCommand.ExecuteAsync();
            Assert.Equal(R.PaymentAmountRequired, amount.PaymentAmountErrorMessage);

            // Exactly one fortnight's premium moves the paid-to date 14 days and passes the flow
            // on to the card page.
            amount.PaymentAmount = "$412.80";
            await amount.NextCommand.ExecuteAsync();
            Assert.Null(amount.PaymentAmountErrorMessage);
            Assert.Equal(PaidTo.AddDays(14), amount.Model.NewPaidTo);
            Assert.IsType<PaymentCreditCardViewModel>(NavigationHelper.MainNavigationStack.Last());
        }

        /// <summary>
        /// Checks PaymentByDateViewModel: the amount follows from the chosen date, and dates on or
        /// before the paid-to date, or past 12 months from today, are refused with their own
        /// messages.
        /// </summary>
        [Fact]
        public async Task TheAmountForAChosenDateIsEachDaysPremiumRoundedUpAndTheDateMustBeInRange()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var byDate = app.Get<PaymentByDateViewModel>();
            byDate.Prepare(new PaymentModel { Plan = await app.Get<IDataService>().GetPlan(default) });

            // Ten days past the paid-to date: 412.80 × 10 / 14 = 294.857…, rounded up to the next
            // cent gives 294.86.
            byDate.EnteredDate = PaidTo.AddDays(10);
            Assert.Equal(294.86m, byDate.Amount);

            byDate.EnteredDate = PaidTo;
            Assert.Null(byDate.Amount);
            Assert.Equal(string.Format(R.PaymentDateTooEarly, Day(PaidTo)), byDate.PaymentByDateErrorMessage);

            // One day past the 12-month limit is too late, and the message names the last allowed
            // day.
            byDate.EnteredDate = DateTime.Today.AddMonths(12).AddDays(1);
            Assert.Null(byDate.Amount);
            Assert.Equal(string.Format(R.PaymentDateTooLate, Day(DateTime.Today.AddMonths(12))), byDate.PaymentByDateErrorMessage);

            // With no date, Next gives the required message and pushes no page.
            byDate.EnteredDate = null;
            await byDate.NextCommand.ExecuteAsync();
            Assert.Equal(R.PaymentDateRequired, byDate.PaymentByDateErrorMessage);
            Assert.Empty(NavigationHelper.MainNavigationStack);
        }

        /// <summary>
        /// Checks the card page's validation, which reports the error for each field in one pass
        /// and holds back the summary until all of them pass.
        /// </summary>
        [Fact]
        public async Task TheCardNumberExpiryAndCvvAreCheckedBeforeTheSummary()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var card = app.Get<PaymentCreditCardViewModel>();
            card.Prepare(new PaymentModel());

            // All four fields are wrong at once: no holder name, a number that differs from the
            // accepted 4111 test number only in its last digit, an expiry in the past and a
            // two-digit CVV.
            card.CreditCardNumber = "4111 1111 1111 1112";
            card.CreditCardExpiryDate = "01/20";
            card.CreditCardCvv = "12";
            await card.NextCommand.ExecuteAsync();
            Assert.Equal(R.CardHolderNameRequired, card.CreditCardHolderNameErrorMessage);
            Assert.Equal(R.CreditCardNumberInvalid, card.CreditCardNumberErrorMessage);
            Assert.Equal(R.CreditCardExpired, card.CreditCardExpiryDateErrorMessage);
            Assert.Equal(R.CreditCardCvvInvalid, card.CreditCardCvvErrorMessage);
            Assert.Empty(NavigationHelper.MainNavigationStack);

            // Month 13 gets a format error of its own, apart from the expired-card message.
            card.CreditCardExpiryDate = "13/30";
            await card.NextCommand.ExecuteAsync();
            Assert.Equal(R.CreditCardExpiryDateInvalid, card.CreditCardExpiryDateErrorMessage);

            card.CreditCardHolderName = "Sam Nguyen";
            card.CreditCardNumber = "5555 5555 5555 4444";
            // The current month is accepted as an expiry that has not yet passed.
            card.CreditCardExpiryDate = DateTime.Today.ToString("MM/yy", CultureInfo.InvariantCulture);
            card.CreditCardCvv = "123";
            // The card type is already set from the number before Next runs; a number starting
            // 5555 shows as MasterCard.
            Assert.Equal(EntryIconType.CardTypeMasterCard, card.CreditCardType);
            await card.NextCommand.ExecuteAsync();
            // Passing validation pushes the summary view model, and its model masks all but the
            // last four digits.
            var summary = Assert.IsType<PaymentSummaryViewModel>(NavigationHelper.MainNavigationStack.Last());
            Assert.Equal("XXXX XXXX XXXX 4444", summary.Model.MaskCardNumber);
        }
    }
}
