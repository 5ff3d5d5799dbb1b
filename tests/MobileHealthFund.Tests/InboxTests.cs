/*
 * Exercises the inbox of membership 20000002 through rendered pages: opening a message, date-range
 * filters, paging through the data service, read status and the unread count, attachment download,
 * and a message link followed before sign-in. Pages fill in their data after the first render, so
 * checks wait up to Wait. On finds an element and acts on it inside one renderer call. Message and
 * Attachment read the membership's JSON in app.Store, so the tests can compare what the pages show
 * or pass to JS interop with the stored messages and base64 content.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Bunit;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Pages.Inbox;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class InboxTests
    {
        /// <summary>
        /// The upper limit for every wait in these tests.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The invariant culture keeps the slashes as separators whatever the machine's culture,
        /// matching the date inputs' day/month/year text.
        /// </summary>
        private static string DaysAgo(int days) => DateTime.Today.AddDays(-days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>Finds and acts on an element in one go on the renderer, so no render comes between.</summary>
        private static Task On<T>(IRenderedComponent<T> cut, string selector, Action<AngleSharp.Dom.IElement> act) where T : IComponent =>
            cut.InvokeAsync(() => act(cut.Find(selector)));

        /// <summary>
        /// Single throws when the message id is missing or appears twice.
        /// </summary>
        private static JsonObject Message(TestApp app, string membershipId, string messageId) =>
            app.Store.Memberships[membershipId]["messages"].AsArray().Single(m => (string)m["messageId"] == messageId).AsObject();

        private static string Attachment(TestApp app, string messageId, string attachmentId) =>
            (string)Message(app, "20000002", messageId)["attachments"].AsArray().Single(a => (string)a["attachmentId"] == attachmentId)["contentBase64"];

        /// <summary>Opens the message from the inbox's list, once it shows.</summary>
        private static async Task<IRenderedComponent<InboxMessagePage>> OpenFromInbox(TestApp app, string subject)
        {
            var inbox = app.Context.Render<InboxPage>();
            inbox.WaitForAssertion(() => Assert.Contains(subject, inbox.Markup), Wait);
            // The click runs on the renderer so that it cannot race a re-render of the list.
            await inbox.InvokeAsync(() => inbox.FindAll("a.inbox-item").Single(cell => cell.TextContent.Contains(subject)).Click());
            Assert.EndsWith("/inbox/message", app.Get<NavigationManager>().Uri);
            return app.Context.Render<InboxMessagePage>();
        }

        [Fact]
        public async Task AMemberOpensAMessageFromTheInboxAndSeesItsLetterAndAttachments()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var message = await OpenFromInbox(app, "Your benefit statement");

            message.WaitForAssertion(() => Assert.Equal("Benefit statement", message.Find("h1").TextContent), Wait);
            Assert.Contains("1 Attachments", message.Markup);
            Assert.Contains("Extras summary", message.Markup);
            Assert.Contains("Back to inbox", message.Markup);
            // The bytes the page hands to the loadIframe interop call must equal attachment A2005
            // decoded from base64.
            message.WaitForAssertion(() => Assert.Equal(Convert.FromBase64String(Attachment(app, "M2005", "A2005")),
                (byte[])app.Context.JSInterop.Invocations["loadIframe"].Single().Arguments[0]), Wait);
        }

        [Fact]
        public async Task TheDateRangeNarrowsTheInboxAndTheListIsFetchedAWindowAtATime()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var inbox = app.Context.Render<InboxPage>();
            string[] Shown() => inbox.FindAll(".inbox-message-subject").Select(subject => subject.TextContent).ToArray();
            // Six messages show before any filter is applied.
            inbox.WaitForAssertion(() => Assert.Equal(6, Shown().Length), Wait);

            // Each choice is clicked and the form then submitted, as separate renderer calls.
            await On(inbox, "input[id='6 months']", e => e.Click());
            await On(inbox, "form", e => e.Submit());
            // The 6-month range drops the welcome message and leaves five. The 12-month range
            // brings it back.
            inbox.WaitForAssertion(() => Assert.DoesNotContain("Welcome to your new cover", Shown()), Wait);
            Assert.Equal(5, Shown().Length);

            await On(inbox, "input[id='12 months']", e => e.Click());
            await On(inbox, "form", e => e.Submit());
            inbox.WaitForAssertion(() => Assert.Contains("Welcome to your new cover", Shown()), Wait);

            await On(inbox, "input#Custom", e => e.Click());
            // A custom window from 70 to 20 days ago holds exactly these two messages, in this
            // order.
            await On(inbox, ".search__date-from-div input", e => e.Change(DaysAgo(70)));
            await On(inbox, ".search__date-to-div input", e => e.Change(DaysAgo(20)));
            await On(inbox, "form", e => e.Submit());
            inbox.WaitForAssertion(() => Assert.Equal(new[] { "Your claim was declined", "Changes to your cover from 1 April" }, Shown()), Wait);

            // Moving the start to 10 days ago puts it after the end, which is still 20 days ago,
            // so the page shows the no-messages text.
            await On(inbox, ".search__date-from-div input", e => e.Change(DaysAgo(10)));
            await On(inbox, "form", e => e.Submit());
            inbox.WaitForAssertion(() => Assert.Contains(Fusion.MobileHealthFund.Core.Resources.NoInboxMessagesFilter, inbox.Markup), Wait);

            // Calls the data service directly with paging on. startIndex 2 and count 3 return the
            // third to fifth messages in the service's order, while Item2 still gives the full
            // total of six.
            var window = await app.Get<IDataService>().GetInboxMessages(null, null, null, null, 0, 0, default, false, startIndex: 2, count: 3, isPaging: true);
            Assert.Equal(new[] { "M2002", "M2004", "M2003" }, window.Item1.Select(m => m.MessageId));
            Assert.Equal(6, window.Item2);
        }

        [Fact]
        public async Task OpeningAnUnreadMessageMarksItReadAndTheDashboardCountsOneFewer()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var before = app.Get<InboxWidgetViewModel>();
            await before.Initialize();
            // Three messages are unread before any is opened.
            Assert.Equal(3, before.UnreadCount);

            var message = await OpenFromInbox(app, "Your claim was declined");

            // Opening the message marks the stored copy read. A fresh widget view model then
            // counts two and leaves M2002 out of its list.
            message.WaitForAssertion(() => Assert.True((bool)Message(app, "20000002", "M2002")["isRead"]), Wait);
            var after = app.Get<InboxWidgetViewModel>();
            await after.Initialize();
            Assert.Equal(2, after.UnreadCount);
            Assert.DoesNotContain(after.Messages, m => m.MessageId == "M2002");
        }

        [Fact]
        public async Task AnAttachmentDownloadsWithItsBytesIntact()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);
            var message = await OpenFromInbox(app, "Your benefit statement");
            // Waiting for the single letter load ensures the page has finished loading before the
            // download click.
            message.WaitForAssertion(() => Assert.Single(app.Context.JSInterop.Invocations["loadIframe"]), Wait);

            await On(message, "a.download-button", e => e.Click());

            // The page saves the file after its last render, so this waits by time, not by render.
            for (var tries = 0; tries < 100 && app.Context.JSInterop.Invocations["saveAsFile"].Count == 0; tries++)
            {
                // Polls every 100 ms, up to about ten seconds in total.
                await Task.Delay(100);
            }
            var saved = app.Context.JSInterop.Invocations["saveAsFile"].Single().Arguments;
            // The saved name and the decoded content are checked against attachment A2006.
            Assert.Equal("Extras summary.pdf", saved[0]);
            Assert.Equal(Convert.FromBase64String(Attachment(app, "M2005", "A2006")), Convert.FromBase64String((string)saved[1]));
        }

        [Fact]
        public async Task AMessageLinkOpenedSignedOutOpensThatMessageAfterSignIn()
        {
            using var app = new TestApp();
            // Opening a message link while signed out leaves the start view model on top, holding
            // the link's parameters.
            app.Get<NavigationManager>().NavigateTo("inbox/message?messageId=M1002");
            app.Context.Render<InboxMessagePage>();
            var start = (StartViewModel)NavigationHelper.MainNavigationStack.Last();

            // Passing those parameters into sign-in is what lets the flow land on the linked
            // message afterwards. LastSentCode is the code the app most recently sent.
            var entry = await app.StartSignIn("10000001", "Sunshine#2026", start._viewModelNavigationParameters);
            entry.Code = app.LastSentCode;
            await entry.NextCommand.ExecuteAsync();

            Assert.EndsWith("/inbox/message", app.Get<NavigationManager>().Uri);
            var message = app.Context.Render<InboxMessagePage>();
            message.WaitForAssertion(() => Assert.Equal("Premium statement", message.Find("h1").TextContent), Wait);
            // Reached from a link instead of the inbox, the page offers a way back to the
            // dashboard instead of to the inbox.
            Assert.Contains("Back to dashboard", message.Markup);
        }
    }
}
