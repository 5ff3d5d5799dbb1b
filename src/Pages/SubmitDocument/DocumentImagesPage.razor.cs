/*
 * Backs a page where the user adds up to five images or PDFs, one selection at a time, through a
 * drop zone that highlights while a file is dragged over it. Each accepted file becomes a
 * FileModel holding an open read stream. Non-PDF files also get a small PNG preview in Data. The
 * image list and ErrorText live on the view model, and Next hands control to its NextCommand.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SubmitDocument
{
    [Route("/submitdocument/documentImages")]
    [Layout(typeof(MenuLayout))]
    public partial class DocumentImagesPage : ViewModelComponent<DocumentImagesViewModel>
    {
        [Inject] private IJSRuntime jsRuntime { get; set; }

        private string UniqueId = Guid.NewGuid().ToString();
        /// <summary>
        /// CSS class for the drop zone: "hover" while a drag is over it, empty otherwise.
        /// </summary>
        private string dropClass = string.Empty;

        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }

        private async Task OnFileSelection(InputFileChangeEventArgs e)
        {
            // A selection ends any drag, so the highlight and any earlier error are cleared first.
            dropClass = string.Empty;
            ViewModel.ErrorText = string.Empty;
            // A selection of more than 10 files is refused here, before any file is added.
            if (e.FileCount > 10)
            {
                ViewModel.ErrorText = Resources.MaximumImagesSelectedMessage;
                return;
            }
            var selectedFiles = e.GetMultipleFiles(10);
            var errorList = "";
            foreach (var file in selectedFiles)
            {
                // With four images held, one more is added; the next file in the same selection
                // then ends the loop with the limit message.
                if (ViewModel.Images.Count() > 4)
                {
                    ViewModel.ErrorText = Resources.MaximumImagesSelectedMessage;
                    return;
                }
                try
                {
                    // The stream is capped at 19500000 bytes; an IOException from it falls into
                    // the too-large branch below.
                    var imageModel = new FileModel
                    {
                        Stream = file.OpenReadStream(19500000),
                        FileName = file.Name,
                        IsPdf = "application/pdf".Equals(file.ContentType, StringComparison.InvariantCultureIgnoreCase),
                        FileSize = file.Size
                    };

                    if (!imageModel.IsPdf)
                    {
                        try
                        {
                            var ms = new MemoryStream();
                            // The preview is a PNG scaled to fit 400 by 400. If conversion fails,
                            // the file is still added, only without Data.
                            var resizedImage = await file.RequestImageFileAsync("image/png", 400, 400);
                            var stream = resizedImage.OpenReadStream(19500000);

                            await stream.CopyToAsync(ms);
                            var bytes = ms.ToArray();
                            imageModel.Data = bytes;

                            await stream.DisposeAsync();
                        }
                        catch
                        {
                            // Functionality will have to do
                        }
                    }

                    ViewModel.Images.Add(imageModel);
                }
                catch (IOException)
                {
                    // Messages from several failing files are joined, and the loop carries on with
                    // the next file.
                    errorList += Resources.FileTooLargeMessage;
                }
                catch (Exception)
                {
                    errorList += string.Format(Resources.FileUploadIssue, file.Name);
                }
            }

            // Only a real failure overwrites ErrorText, so a batch without errors leaves it
            // cleared.
            if (!string.IsNullOrEmpty(errorList))
            {
                ViewModel.ErrorText = errorList;
            }

            StateHasChanged();
        }

        private void DeleteImage(int idx)
        {
            ViewModel.Images.RemoveAt(idx);
            // Once the count is back under five, the limit message no longer applies, so any error
            // text is cleared.
            if (ViewModel.Images.Count() <= 4)
            {
                ViewModel.ErrorText = string.Empty;
            }
            StateHasChanged();
        }

        void OnDragenter()
        {
            dropClass = "hover";
        }

        void OnDragOut()
        {
            dropClass = string.Empty;
        }
    }
}
