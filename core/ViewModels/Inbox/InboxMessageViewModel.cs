using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    /// <summary>
    /// One message, handed over as the way to load it: the message itself, or a search for it by
    /// a link's message id. The message is its first attachment (the letter), which the page shows;
    /// the others are listed beside it. Opening an unread message marks it read.
    /// </summary>
    public class InboxMessageViewModel : BaseViewModel<(Func<CancellationToken, Task<InboxMessage>> LoadMessage, bool FromSearch)>
    {
        private Func<CancellationToken, Task<InboxMessage>> _loadMessage;
        private InboxMessage _message;
        private InboxMessageAttachment _primaryAttachement;
        private List<InboxMessageAttachment> _attachments = new List<InboxMessageAttachment>();

        public InboxMessageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            RetryFunction = Load;
            DownloadAttachmentCommand = new MvxAsyncCommand<InboxMessageAttachment>(DownloadAttachment);
        }

        public InboxMessage Message { get => _message; set => SetProperty(ref _message, value); }

        /// <summary>Whether the message was opened from the inbox's list, rather than the dashboard or a link.</summary>
        public bool FromSearch { get; private set; }

        /// <summary>The letter the message is; for a message with no attachment, just its subject.</summary>
        public InboxMessageAttachment PrimaryAttachement { get => _primaryAttachement; set => SetProperty(ref _primaryAttachement, value); }

        /// <summary>The message's other attachments.</summary>
        public List<InboxMessageAttachment> Attachments { get => _attachments; set => SetProperty(ref _attachments, value); }

        /// <summary>The letter's bytes, once loaded, for the page to show.</summary>
        public byte[] pdfContentWeb { get; private set; }

        /// <summary>The bytes of the attachment last downloaded, as base64; null when the download failed.</summary>
        public string pdfContentWebDownloaded { get; private set; }

        /// <summary>Called once the letter's bytes are loaded.</summary>
        public Action DownloadSuccessCallBack { get; set; }

        public IMvxAsyncCommand<InboxMessageAttachment> DownloadAttachmentCommand { get; }

        public override void Prepare((Func<CancellationToken, Task<InboxMessage>> LoadMessage, bool FromSearch) parameter)
        {
            _loadMessage = parameter.LoadMessage;
            FromSearch = parameter.FromSearch;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await Load();
        }

        /// <summary>Loads the message, marks it read if it was not, and loads its letter.</summary>
        private async Task Load()
        {
            await RunBusy(async () =>
            {
                Message ??= _loadMessage == null ? null : await _loadMessage(default);
                if (Message == null)
                {
                    return;
                }
                Subtitle = Message.Subject;
                Attachments = Message.Attachments.Skip(1).ToList();
                PrimaryAttachement = Message.Attachments.FirstOrDefault() ?? new InboxMessageAttachment { FileName = Message.Subject };
                if (!Message.IsRead)
                {
                    await DataService.MarkInboxMessageRead(Message.MessageId, default);
                    Message.IsRead = true;
                }
                if (PrimaryAttachement.AttachmentId != null)
                {
                    pdfContentWeb = await DataService.GetInboxMessageAttachment(Message.MessageId, PrimaryAttachement.AttachmentId, default);
                    DownloadSuccessCallBack?.Invoke();
                }
            }, asAlert: true);
        }

        private async Task DownloadAttachment(InboxMessageAttachment attachment)
        {
            pdfContentWebDownloaded = null;
            if (attachment?.AttachmentId == null)
            {
                return;
            }
            await RunBusy(async () =>
            {
                pdfContentWebDownloaded = Convert.ToBase64String(await DataService.GetInboxMessageAttachment(Message.MessageId, attachment.AttachmentId, default));
            }, asAlert: true);
        }
    }
}
