using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>
    /// A browser only picks files from the member's own click on a file input, which the pages hold,
    /// so nothing is picked here.
    /// </summary>
    public class FilePicker : IFilePicker
    {
        public Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null)
        {
            return Task.FromResult(Enumerable.Empty<FileResult>());
        }
    }
}
