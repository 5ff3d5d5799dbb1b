namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A file the member attaches to a claim or a document: a photo, a scan or a PDF.</summary>
    public class FileModel
    {
        /// <summary>The file as the browser gives it; it can be read once.</summary>
        public Stream Stream { get; set; }

        public string FileName { get; set; }

        public bool IsPdf { get; set; }

        public long FileSize { get; set; }

        /// <summary>A small PNG of an image, shown on the page; null for a PDF.</summary>
        public byte[] Data { get; set; }

        /// <summary>The whole file, once read from Stream for sending.</summary>
        public byte[] Content { get; set; }
    }
}
