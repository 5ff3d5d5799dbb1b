/*
 * Shows the first few unread inbox messages and the unread count on a widget, and puts the count
 * into the title. Load makes one data service call, sets Messages and UnreadCount from its two
 * results, rebuilds Title, then raises IsEmpty, which is computed from Messages.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    /// <summary>The member's unread messages, newest first, and how many there are.</summary>
    public class InboxWidgetViewModel : BaseWidgetViewModel
    {
        private List<InboxMessage> _messages = new List<InboxMessage>();
        private int _unreadCount;

        public InboxWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Inbox;
            // The message page gets a loader that returns the message already held, so it needs no
            // fetch, together with false as the second value.
            ViewMessageCommand = new MvxAsyncCommand<InboxMessage>(message =>
                NavigationService.Navigate<InboxMessageViewModel, (Func<CancellationToken, Task<InboxMessage>>, bool)>(
                    (_ => Task.FromResult(message), false)));
        }

        public List<InboxMessage> Messages { get => _messages; set => SetProperty(ref _messages, value); }

        public int UnreadCount { get => _unreadCount; set => SetProperty(ref _unreadCount, value); }

        public bool IsEmpty => Messages.Count == 0;

        public IMvxAsyncCommand<InboxMessage> ViewMessageCommand { get; }

        protected override async Task Load()
        {
            // Requests page 1 with 3 items and true as the last flag; Item1 holds the messages and
            // Item2 an optional total.
            var unread = await DataService.GetInboxMessages(null, null, null, null, 1, 3, default, true);
            Messages = unread.Item1;
            // With no total from the service, the count falls back to the messages fetched, which
            // is at most 3.
            UnreadCount = unread.Item2 ?? Messages.Count;
            // For example, 5 unread gives the inbox text followed by " (5)", and 0 gives the plain
            // inbox text.
            Title = UnreadCount > 0 ? $"{Resources.Inbox} ({UnreadCount})" : Resources.Inbox;
            RaisePropertyChanged(nameof(IsEmpty));
        }
    }
}
