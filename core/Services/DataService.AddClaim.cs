using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public async Task<ClaimAddPhotoResponse> AddClaim(AddClaimModel claim, bool sendEmail, CancellationToken cancellationToken)
        {
            var request = new ClaimSubmissionRequest(claim.PersonId, claim.IsThirdPartyClaim, claim.Reference, sendEmail, claim.EmailAddress, await Uploads(claim.Images));
            return await Api<IAddClaimApi>().AddClaim(request, cancellationToken);
        }

        /// <summary>
        /// The files as sent. Each is read from its stream once and kept, since the browser's stream
        /// can't be read again, so sending a second time sends them whole.
        /// </summary>
        private static async Task<List<UploadedFile>> Uploads(IEnumerable<FileModel> files)
        {
            var uploads = new List<UploadedFile>();
            foreach (var file in files)
            {
                if (file.Content == null)
                {
                    using var memory = new MemoryStream();
                    await file.Stream.CopyToAsync(memory);
                    file.Content = memory.ToArray();
                }
                uploads.Add(new UploadedFile(file.FileName, file.IsPdf, Convert.ToBase64String(file.Content)));
            }
            return uploads;
        }
    }
}
