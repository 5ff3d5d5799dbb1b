/*
 * Walks the feedback flow from choosing a type to sending a message for membership 10000001. It
 * checks the URI after each submit and the record written to the membership's feedback array in
 * app.Store. The chosen type comes from a getRadioValue interop result set before the selection
 * form is submitted. The message and summary pages then render over the view models that each
 * submit pushed. The second test checks that whitespace-only text is refused before anything is
 * stored.
 */
using System.Text.Json.Nodes;
using Bunit;
using Microsoft.AspNetCore.Components;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using MobileHealthFund.Web.Pages.Feedback;
using MobileHealthFund.Web.Shared;
using MvvmCross.Navigation;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class FeedbackTests
    {
        [Fact]
        public async Task AMemberSendsFeedbackOfTheTypeTheyChoseAndTheStandInRecordsIt()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var navigation = app.Get<NavigationManager>();
            // The summary shows this type under its display heading, and the stored type is
            // compared in lower case below.
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioFeedbackType").SetResult("BugReport");

            await app.Get<IMvxNavigationService>().Navigate<FeedbackSelectionViewModel>();
            app.Context.Render<FeedbackSelectionPage>().Find("form").Submit();
            // Each submit is checked by the URI it navigates to.
            Assert.Equal(navigation.BaseUri + "feedback/message", navigation.Uri);

            var message = app.Context.Render<FeedbackMessagePage>();
            message.Find("textarea").Input("The claims page takes a long time to load.");
            message.Find("form").Submit();
            Assert.Equal(navigation.BaseUri + "feedback/summary", navigation.Uri);

            var summary = app.Context.Render<FeedbackSummaryPage_>();
            // The member's name shows only after the summary loads, so the check is retried for up
            // to ten seconds instead of reading the first render.
            summary.WaitForAssertion(() => Assert.Contains("Alex Citizen", summary.Markup), TimeSpan.FromSeconds(10));
            Assert.Contains("Something's not working", summary.Markup);
            summary.Find("form").Submit();

            // Sending also completes after the submit returns, so the move to the success page is
            // waited for.
            summary.WaitForAssertion(() => Assert.Equal(navigation.BaseUri + "feedback/success", navigation.Uri), TimeSpan.FromSeconds(10));
            // Single proves that one submit wrote exactly one record.
            var sent = Assert.Single(app.Store.Memberships["10000001"]["feedback"].AsArray());
            Assert.Equal("bugreport", ((string)sent["type"]).ToLowerInvariant());
            Assert.Equal("The claims page takes a long time to load.", (string)sent["message"]);
            Assert.Equal("Alex Citizen", (string)sent["name"]);
            Assert.Contains("Your feedback has been submitted", app.Context.Render<FeedbackSuccessPage>().Markup);

            // The header's App feedback opens a new form, not the one just sent.
            app.Context.Render<MenuLayout>().Find("#feedback-div button").Click();
            Assert.Equal(navigation.BaseUri + "feedback/selection", navigation.Uri);
            app.Context.Render<FeedbackSelectionPage>().Find("form").Submit();
            // A missing value attribute counts as empty, so the check holds whether or not the
            // textarea renders the attribute.
            Assert.Equal("", app.Context.Render<FeedbackMessagePage>().Find("textarea").GetAttribute("value") ?? "");
        }

        [Fact]
        public async Task FeedbackWithAnEmptyMessageIsRefused()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);
            var navigation = app.Get<NavigationManager>();
            app.Context.JSInterop.Setup<string>("getRadioValue", "radioFeedbackType").SetResult("General");
            app.Context.Render<FeedbackSelectionPage>().Find("form").Submit();

            var message = app.Context.Render<FeedbackMessagePage>();
            // Text of spaces only is treated as empty.
            message.Find("textarea").Input("   ");
            message.Find("form").Submit();

            Assert.Contains("Please enter your feedback.", message.Markup);
            Assert.Equal(navigation.BaseUri + "feedback/message", navigation.Uri);
            // The feedback key is still absent, not an empty array, because nothing was ever
            // stored.
            Assert.Null(app.Store.Memberships["10000001"]["feedback"]);
        }
    }
}
