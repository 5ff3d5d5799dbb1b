namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A message from the fund in the member's inbox.</summary>
    public class InboxMessage
    {
        public string MessageId { get; set; }

        public string Subject { get; set; }

        public string PersonName { get; set; }

        public DateTime DateCreated { get; set; }

        public string DateCreatedShortText => DateCreated.ToString("d MMM yyyy");

        public bool IsRead { get; set; }

        public List<InboxMessageAttachment> Attachments { get; set; } = new List<InboxMessageAttachment>();
    }

    public class InboxMessageAttachment
    {
        public string AttachmentId { get; set; }

        public string FileName { get; set; }

        /// <summary>The file's name without its extension, e.g. "Claim statement".</summary>
        public string Name => Path.GetFileNameWithoutExtension(FileName);
    }
}
