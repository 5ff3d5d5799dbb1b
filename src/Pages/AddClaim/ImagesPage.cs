/*
 * Renders the step of the add-claim flow where the user attaches receipt documents, and handles
 * adding and removing them. BuildRenderTree draws a thumbnail or PDF icon for each entry in
 * ViewModel.Images, plus a file-drop area while there is room for more. OnFileSelection and
 * DeleteImage change that same Images list and ViewModel.ErrorText, then ask for a re-render. The
 * dropClass field is shared between the drag handlers and the markup, so the drop area's CSS class
 * follows the drag state. Moving on is left to the view model's NextCommand, reached through the
 * wrapping BaseFlowPage.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MobileHealthFund.Web.Pages.AddClaim
{
    [Layout(typeof(MenuLayout))]
    [Route("/addclaim/images")]
    public class ImagesPage : ViewModelComponent<ImagesViewModel>
    {
        /// <summary>
        /// A new GUID is made for each component instance and used as the suffix of the heading id,
        /// so the aria-labelledby references on the list and the upload label point to this page's
        /// own heading.
        /// </summary>
        private string UniqueId { get; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Extra CSS class appended to the drop area's class list: "hover" while a drag is over the
        /// input, empty otherwise.
        /// </summary>
        private string dropClass = string.Empty;

        [Inject] private IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Wraps all content in BaseFlowPage and passes the view model and Next as its next action.
        /// The child content is a heading, a subtitle, and a list holding one item per stored file
        /// plus, when there is room, the upload control.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object) (ViewModel));
            // BaseFlowPage calls this delegate for its next action, which in turn runs the view
            // model's NextCommand.
            __builder.AddAttribute(2, "NextCommand", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<System.Threading.Tasks.Task>>(new System.Func<System.Threading.Tasks.Task>(Next))); 
            __builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(5, "h3");
                __builder2.AddAttribute(6, "id", ("title_attachdocs_" + UniqueId));
                __builder2.AddAttribute(7, "class", "font-body-semibold heading--no-bottom-margin");
                __builder2.AddAttribute(8, "b-3ltp4wba3k");
                __builder2.AddContent(9, Resources.AttachReceipts);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(10, "\r\n\r\n    ");
                __builder2.OpenElement(11, "span");
                __builder2.AddAttribute(12, "class", "font-body claim-image__subtitle");
                __builder2.AddAttribute(13, "b-3ltp4wba3k");
                __builder2.AddContent(14, Resources.AttachDocumentsSubtitile);

                // The warning block is emitted only when the resource text is non-empty, so
                // leaving that resource blank removes the element entirely rather than showing an
                // empty div.
                if (!String.IsNullOrEmpty(Resources.AddClaimImageWarningMessage))
                {
                    __builder2.OpenElement(15, "div");
                    __builder2.AddAttribute(16, "class", "add-claim-image-warning-message");
                    __builder2.AddAttribute(17, "b-3ltp4wba3k");
                    __builder2.AddContent(18, Resources.AddClaimImageWarningMessage);
                    __builder2.CloseElement();
                }

                // This closes the subtitle span only after the optional warning div, so the
                // warning is rendered nested inside the subtitle span.
                __builder2.CloseElement();

                __builder2.AddMarkupContent(19, "\r\n    ");
                __builder2.OpenElement(20, "div");
                __builder2.AddAttribute(21, "b-3ltp4wba3k");

                // The list is labelled by the page heading through the shared UniqueId-based id.
                __builder2.OpenElement(22, "ul");
                __builder2.AddAttribute(23, "aria-labelledby", ("title_attachdocs_" + UniqueId));
                __builder2.AddAttribute(24, "class", "upload__uploaded-grid");
                __builder2.AddAttribute(25, "b-3ltp4wba3k");

                // With no images only the upload area is rendered, through the else branch further
                // down.
                if (ViewModel.HasImages)
                {
                    // Pairs each file with its position in ViewModel.Images. That position is used
                    // for element ids, labels and deletion, so it always matches the list index
                    // even when an entry is skipped for having neither Data nor Stream.
                    foreach (var image in ViewModel.Images.Select((value, idx) => new {idx, value}))
                    {
                        // Entries with thumbnail bytes are drawn as an image. Entries with only a
                        // stream are drawn with a PDF icon in the branch below.
                        if (image.value.Data != null)
                        {
                            // A fresh local per iteration, so each delete button's lambda captures
                            // its own index and not the loop's last value.
                            var idx = image.idx;
                            __builder2.OpenElement(26, "li");
                            __builder2.AddAttribute(27, "class", "upload__uploaded-item");
                            __builder2.AddAttribute(28, "title", image.value.FileName);
                            __builder2.AddAttribute(29, "id", ("image-" + idx));
                            __builder2.AddAttribute(30, "b-3ltp4wba3k");
                            __builder2.OpenElement(31, "span");
                            __builder2.AddAttribute(32, "class", "upload__uploaded-item-container");
                            __builder2.AddAttribute(33, "b-3ltp4wba3k");
                            __builder2.OpenElement(34, "img");
                            __builder2.AddAttribute(35, "alt", ("Uploaded document " + idx));
                            __builder2.AddAttribute(36, "class", "upload__uploaded-item-image");
                            // The stored thumbnail bytes are inlined as a base64 data URI, so no
                            // separate request is needed to show the preview.
                            __builder2.AddAttribute(37, "src", "data:image/bmp;base64, " + Convert.ToBase64String(image.value.Data));
                            __builder2.AddAttribute(38, "b-3ltp4wba3k");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(39, "\r\n                                ");
                            __builder2.OpenElement(40, "button");
                            __builder2.AddAttribute(41, "type", "button");
                            __builder2.AddAttribute(42, "title", (Resources.RemoveDocument + " " + idx));
                            __builder2.AddAttribute(43, "aria-label", (Resources.RemoveDocument + " " + idx));
                            __builder2.AddAttribute(44, "class", "upload__uploaded-item-delete");
                            // Clicking the button removes the entry at this index from
                            // ViewModel.Images. Labels and ids use the same zero-based index, so
                            // the first file is shown as document 0.
                            __builder2.AddAttribute(45, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteImage(idx)));
                            __builder2.AddAttribute(46, "b-3ltp4wba3k");
                            __builder2.OpenComponent<SvgImage>(47);
                            __builder2.AddAttribute(48, "Height", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(22));
                            __builder2.AddAttribute(49, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(22));
                            __builder2.AddAttribute(50, "Id", "ui_remove"); 
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                             __builder2.CloseElement();
                        }
                        else if (image.value.Stream != null)
                        {
                            // Reached for PDFs and for images whose thumbnail could not be made.
                            // Both are drawn with the same PDF icon and a generic alt text.
                            var idx = image.idx;
                            var alt = "Uploaded document " + idx; 
                            __builder2.OpenElement(51, "li");
                            __builder2.AddAttribute(52, "class", "upload__uploaded-item");
                            __builder2.AddAttribute(53, "title", image.value.FileName);
                            __builder2.AddAttribute(54, "id", ("image-" + idx));
                            __builder2.AddAttribute(55, "b-3ltp4wba3k");
                            __builder2.OpenElement(56, "span");
                            __builder2.AddAttribute(57, "class", "upload__uploaded-item-container");
                            __builder2.AddAttribute(58, "b-3ltp4wba3k");
                            __builder2.OpenComponent<SvgImage>(59);
                            __builder2.AddAttribute(60, "Alt", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(alt));
                            __builder2.AddAttribute(61, "Id", "button_icon_pdf");
                            __builder2.AddAttribute(62, "Height", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(60));
                            __builder2.AddAttribute(63, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(60));
                            __builder2.AddAttribute(64, "ClassName", "upload__uploaded-item-pdf"); 
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(65, "\r\n                                ");
                            __builder2.OpenElement(66, "button");
                            __builder2.AddAttribute(67, "type", "button");
                            __builder2.AddAttribute(68, "title", (Resources.RemoveDocument + " " + idx));
                            __builder2.AddAttribute(69, "aria-label", (Resources.RemoveDocument + " " + idx));
                            __builder2.AddAttribute(70, "class", "upload__uploaded-item-delete");
                            __builder2.AddAttribute(71, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteImage(idx)));
                            __builder2.AddAttribute(72, "b-3ltp4wba3k");
                            __builder2.OpenComponent<SvgImage>(73);
                            __builder2.AddAttribute(74, "Height", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(22));
                            __builder2.AddAttribute(75, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(22));
                            __builder2.AddAttribute(76, "Id", "ui_remove"); 
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                             __builder2.CloseElement();
                        }
                    }

                    // The upload area is shown only while four or fewer files are stored. For
                    // example, with 4 files it still appears, and after a fifth is added it
                    // disappears until one is deleted.
                    if (ViewModel.Images.Count() <= 4)
                    {
                        __builder2.OpenElement(77, "div");
                        // dropClass becomes "hover" during a drag, giving "upload__dragndrop
                        // hover".
                        __builder2.AddAttribute(78, "class", ("upload__dragndrop " + dropClass));
                        __builder2.AddAttribute(79, "b-3ltp4wba3k");
                        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(80);
                        __builder2.AddAttribute(81, "class", "upload__dragndrop_input");
                        __builder2.AddAttribute(82, "title", Resources.ClickOrDropFilesHere);
                        __builder2.AddAttribute(83, "ondragover", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, OnDragenter));
                        __builder2.AddAttribute(84, "ondragleave", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, OnDragOut));
                        // The fixed id "input" is what the label's for attribute below points at,
                        // so clicking the label opens this file input.
                        __builder2.AddAttribute(85, "id", "input");
                        __builder2.AddAttribute(86, "OnChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, (global::System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>)(this.OnFileSelection))));
                        // The browser's picker is limited to PNG, JPEG and PDF files, and several
                        // files can be picked at once.
                        __builder2.AddAttribute(87, "accept", ".png,.jpg,.jpeg,.pdf");
                        __builder2.AddAttribute(88, "multiple", true);
                        __builder2.CloseComponent(); 
                        __builder2.AddMarkupContent(89, "\r\n                        ");
                        __builder2.OpenElement(90, "label");
                        __builder2.AddAttribute(91, "role", "button");
                        __builder2.AddAttribute(92, "aria-labelledby", ("title_attachdocs_" + UniqueId));
                        __builder2.AddAttribute(93, "for", "input");
                        __builder2.AddAttribute(94, "class", "upload__add-item-input-label");
                        __builder2.AddAttribute(95, "b-3ltp4wba3k");
                        __builder2.OpenElement(96, "div");
                        __builder2.AddAttribute(97, "class", "visually-hidden");
                        __builder2.AddAttribute(98, "b-3ltp4wba3k");
                        __builder2.AddContent(99, Resources.ClickToAttachDocuments);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(100, "\r\n                            ");
                        __builder2.OpenComponent<SvgImage>(101);
                        __builder2.AddAttribute(102, "Id", "button_icon_add_file");
                        __builder2.AddAttribute(103, "Alt", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.ClickOrDropFilesHere));
                        __builder2.AddAttribute(104, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(24));
                        __builder2.AddAttribute(105, "Height", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(24)); 
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }
                else
                {
                    // Same upload area as above, used when the list is empty so the user can add a
                    // first file.
                    __builder2.OpenElement(106, "div");
                    __builder2.AddAttribute(107, "class", ("upload__dragndrop " + dropClass));
                    __builder2.AddAttribute(108, "b-3ltp4wba3k");
                    __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(109);
                    __builder2.AddAttribute(110, "class", "upload__dragndrop_input");
                    __builder2.AddAttribute(111, "title", Resources.ClickOrDropFilesHere);
                    __builder2.AddAttribute(112, "ondragover", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, OnDragenter));
                    __builder2.AddAttribute(113, "ondragleave", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, OnDragOut));
                    __builder2.AddAttribute(114, "id", "input");
                    __builder2.AddAttribute(115, "OnChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, (global::System.Func<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs, System.Threading.Tasks.Task>)(this.OnFileSelection))));
                    __builder2.AddAttribute(116, "accept", ".png,.jpg,.jpeg,.pdf");
                    __builder2.AddAttribute(117, "multiple", true);
                    __builder2.CloseComponent(); 
                    __builder2.AddMarkupContent(118, "\r\n                    ");
                    __builder2.OpenElement(119, "label");
                    __builder2.AddAttribute(120, "role", "button");
                    __builder2.AddAttribute(121, "aria-labelledby", ("title_attachdocs_" + UniqueId));
                    __builder2.AddAttribute(122, "for", "input");
                    __builder2.AddAttribute(123, "class", "upload__add-item-input-label");
                    __builder2.AddAttribute(124, "b-3ltp4wba3k");
                    __builder2.OpenElement(125, "div");
                    __builder2.AddAttribute(126, "class", "visually-hidden");
                    __builder2.AddAttribute(127, "b-3ltp4wba3k");
                    __builder2.AddContent(128, Resources.ClickToAttachDocuments);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(129, "\r\n                        ");
                    __builder2.OpenComponent<SvgImage>(130);
                    __builder2.AddAttribute(131, "Id", "button_icon_add_file");
                    __builder2.AddAttribute(132, "Alt", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.ClickOrDropFilesHere));
                    __builder2.AddAttribute(133, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(24));
                    __builder2.AddAttribute(134, "Height", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(24)); 
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Runs the view model's NextCommand with a null parameter. ConfigureAwait(true) keeps the
        /// continuation on the component's synchronization context.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync(null).ConfigureAwait(true);
        }

        /// <summary>
        /// Handles a picked or dropped batch. It validates the batch size, then turns each file
        /// into a FileModel with an open read stream and, for non-PDFs, a PNG thumbnail. Files that
        /// fail add a message to the error text instead of stopping the batch.
        /// </summary>
        private async Task OnFileSelection(InputFileChangeEventArgs e)
        {
            // A drop ends the drag, so the hover style is cleared, and any earlier error is
            // cleared before this batch is checked.
            dropClass = string.Empty;

            ViewModel.ErrorText = string.Empty;

            // At most 10 files are accepted per selection. A larger selection is refused here, so
            // no file from that batch is added and the maximum message is shown.
            if (e.FileCount > 10)
            {
                ViewModel.ErrorText = Resources.MaximumImagesSelectedMessage;
                return;
            }
            // The cap of 10 matches the check above. Asking for more files than this maximum makes
            // GetMultipleFiles throw, which is why larger batches are refused first.
            var files = e.GetMultipleFiles(10);
            // Messages from failing files are joined into one string and shown together once the
            // loop ends.
            var errorList = "";
            foreach (var file in files)
            {
                // The check runs before each file, so at most five files are stored in total. With
                // 3 already stored and 4 picked, two are added and the third hits this check. That
                // return skips the later error-list assignment and StateHasChanged, so only the
                // maximum message is shown.
                if (ViewModel.Images.Count() > 4)
                {
                    ViewModel.ErrorText = Resources.MaximumImagesSelectedMessage;
                    return;
                }
                try
                {
                    // The stream is opened with a limit of 19,500,000 bytes, and a larger file
                    // makes reading fail with an IOException. A file is marked as PDF only when
                    // its reported content type is application/pdf, ignoring case.
                    var imageModel = new FileModel()
                    {
                        Stream = file.OpenReadStream(maxAllowedSize: 19500000),
                        FileName = file.Name,
                        IsPdf = "application/pdf".Equals(file.ContentType, StringComparison.InvariantCultureIgnoreCase),
                        FileSize = file.Size
                    };

                    // Only non-PDF files get a thumbnail. Its bytes go into Data, which is what
                    // the render code checks to draw a preview.
                    if (!imageModel.IsPdf)
                    {
                        try
                        {
                            var ms = new MemoryStream();
                            // The browser re-encodes the image as PNG scaled to fit within 400 by
                            // 400 pixels, so Data holds a small preview and not the original file.
                            var resizedFile = await file.RequestImageFileAsync("image/png", 400, 400).ConfigureAwait(true);
                            var stream = resizedFile.OpenReadStream(19500000);
                            await stream.CopyToAsync(ms).ConfigureAwait(true);
                            var bytes = ms.ToArray();
                            imageModel.Data = bytes;
                            await stream.DisposeAsync().ConfigureAwait(true);
                        }
                        catch
                        {
                            //image can't be displayed in safari on ios - but we continue to i.e still capture the image and store as a stram as with a pdf upload
                        }
                    }

                    // The file is added whether or not the thumbnail step worked. Without a
                    // thumbnail, Data stays null and the entry is drawn with the PDF icon.
                    ViewModel.Images.Add(imageModel);
                }
                catch (IOException)
                {
                    // An oversized file adds the too-large message, and the loop goes on with the
                    // next file.
                    errorList += Resources.FileTooLargeMessage;
                }
                catch (Exception)
                {
                    // Any other failure adds the upload-issue message formatted with the file's
                    // name.
                    errorList += String.Format(Resources.FileUploadIssue, file.Name);
                }
            }

            // The error text is set only when something failed, so a clean batch leaves it as the
            // empty string set at the start.
            if (!string.IsNullOrEmpty(errorList)) {
                ViewModel.ErrorText = errorList;
            }

            // Asks for a re-render so new thumbnails and any error text appear.
            StateHasChanged();
        }

        /// <summary>
        /// Removes the entry at the index captured by the clicked button. Later entries shift down
        /// one place, and the next render gives them new ids and labels.
        /// </summary>
        private void DeleteImage(int idx)
        {
            ViewModel.Images.RemoveAt(idx);
            // Once there are four or fewer files, the upload area shows again and the maximum
            // message no longer applies, so the error text is cleared. Other errors are cleared
            // too.
            if (ViewModel.Images.Count() <= 4)
            {
                ViewModel.ErrorText = string.Empty;
            }

            StateHasChanged();
        }

        /// <summary>
        /// Bound to the input's dragover event, so it runs repeatedly while a drag is over the drop
        /// area and keeps the hover class set.
        /// </summary>
        private void OnDragenter()
        {
            dropClass = "hover";
        }

        /// <summary>
        /// Bound to dragleave, and it removes the hover class when the drag leaves without
        /// dropping. A drop is handled by OnFileSelection, which also clears it.
        /// </summary>
        private void OnDragOut()
        {
            dropClass = string.Empty;
        }
    }
}
