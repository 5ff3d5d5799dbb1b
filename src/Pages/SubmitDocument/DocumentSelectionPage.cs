/*
 * Lets the user choose which type of document to submit. The choices come from the view model's
 * DocumentTypes, and each becomes a hidden radio input with a visible label, plus an optional
 * download link. The radio state lives in the browser, not in a bound field. So Next asks a
 * JavaScript function for the checked value of the "radioDocuments" group, then either sets an
 * error message or sends the choice to SelectDocumentTypeCommand. Optional description and outro
 * blocks wrap the list, controlled by ShowDescription and ShowOutro.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Pages.SubmitDocument
{
    [Route("/submitdocument/documentselection")]
    [Layout(typeof(MenuLayout))]
    public class DocumentSelectionPage : ViewModelComponent<DocumentSelectionViewModel>
    {
        private string selectedDocumentType { get; set; }

        private async Task Next()
        {
            // The group name passed here must match the name attribute given to every radio input
            // in BuildRenderTree. A null or empty result is treated as no selection.
            var value = await JS.InvokeAsync<string>("getRadioValue", "radioDocuments");

            if (!string.IsNullOrEmpty(value))
            {
                // The earlier error is cleared before running the command, so a message left over
                // from a failed attempt does not stay on screen.
                ViewModel.ErrorText = String.Empty;
                // Only Name is set. The command gets the selected string, not the DocumentType
                // instance from DocumentTypes, so other properties such as Url are left at their
                // defaults.
                var model = new DocumentType() { Name= value };

                await ViewModel.SelectDocumentTypeCommand.ExecuteAsync(model);
            }
            else
            {
                // With nothing selected, the command is not run and the page stays where it is,
                // showing the prompt through ErrorText.
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", ViewModel);
            __builder.AddAttribute(2, "NextCommand", (Func<Task>)Next);
            __builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) => {
                // Until DocumentTypes is set, BaseFlowPage renders with empty child content.
                if (ViewModel.DocumentTypes != null)
                {
                    // Built once per render, outside the loop, and shared by every download link
                    // below.
                    var img = AssetHelper.GetSvgImg("display_download", null, null, 24, 24);

                    __builder2.OpenElement(5, "fieldset");
                    __builder2.OpenElement(7, "legend");
                    __builder2.AddAttribute(8, "class", "font-title-3 center-text");
                    __builder2.AddContent(10, Resources.WhichTypeOfDocumentWouldYouLikeToUpload);
                    __builder2.CloseElement();

                    // The Markdown description sits between the legend and the list, and only when
                    // ShowDescription is true.
                    if (ViewModel.ShowDescription)
                    {
                        __builder2.OpenElement(11, "div");
                        __builder2.AddAttribute(12, "class", "content-card__content-container-margin-top align-center");
                        __builder2.OpenComponent<MarkdownLabel>(14);
                        __builder2.AddAttribute(15, "Markdown", Resources.SubmitDocumentDescription);
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                    }

                    __builder2.OpenElement(16, "div");
                    __builder2.AddAttribute(17, "class", "radio-list-container");
                    __builder2.AddAttribute(18, "id", "documentContainer");

                    // Each pass emits a div holding a radio input and its label. Sequence numbers
                    // repeat across passes because they mark the position in code, not the item.
                    foreach (var d in ViewModel.DocumentTypes)
                    {
                        __builder2.OpenElement(20, "div");
                        __builder2.AddAttribute(21, "id", "cell");
                        __builder2.AddAttribute(22, "class", "form-check div-top-divider-line");
                        __builder2.OpenElement(24, "input");
                        __builder2.AddAttribute(25, "type", "radio");
                        __builder2.AddAttribute(26, "name", "radioDocuments");
                        // The input is visually hidden, so the label is what the user sees and
                        // clicks.
                        __builder2.AddAttribute(27, "class", "form-check-input visuallyhidden");
                        // d.Name is used as the input's id and value. The label's for points at
                        // the same name, which ties a label click to its radio.
                        __builder2.AddAttribute(28, "id", d.Name);
                        __builder2.AddAttribute(29, "Value", d.Name);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(31, "\n                        ");
                        __builder2.OpenElement(32, "label");
                        __builder2.AddAttribute(33, "class", "font-subheadline ");
                        __builder2.AddAttribute(34, "for", d.Name);
                        __builder2.AddAttribute(35, "id", "label");
                        __builder2.OpenComponent<SvgImage>(37);
                        __builder2.AddAttribute(38, "Id", "display_document");
                        __builder2.AddAttribute(39, "Height", (int?)24);
                        __builder2.AddAttribute(40, "Width", (int?)24);
                        __builder2.AddAttribute(41, "ClassName", "");
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(42, "\n                            ");
                        __builder2.OpenElement(43, "span");
                        __builder2.AddAttribute(44, "id", "documentName");
                        __builder2.AddAttribute(45, "class", "button-text");
                        __builder2.AddContent(47, d.Name);
                        __builder2.CloseElement();

                        // The download link is added only when Url holds non-whitespace text. It
                        // opens in a new tab through target _blank.
                        if (!string.IsNullOrWhiteSpace(d.Url))
                        {
                            __builder2.OpenElement(48, "a");
                            __builder2.AddAttribute(49, "target", "_blank");
                            __builder2.AddAttribute(50, "href", d.Url);
                            __builder2.OpenComponent<Img>(52);
                            __builder2.AddAttribute(53, "Value", img);
                            __builder2.AddAttribute(54, "Height", (int?)24);
                            __builder2.AddAttribute(55, "Width", (int?)24);
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                        }

                        // The first close ends the label and the second ends the cell div, so each
                        // document keeps its own container.
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }

                    // This closes the radio list container; the outro below lies outside it but
                    // still inside the fieldset.
                    __builder2.CloseElement();

                    if (ViewModel.ShowOutro)
                    {
                        __builder2.OpenElement(56, "div");
                        __builder2.AddAttribute(57, "class", "content-card__content-container-margin-top align-center");
                        __builder2.OpenComponent<MarkdownLabel>(59);
                        __builder2.AddAttribute(60, "Markdown", Resources.SubmitDocumentOutro);
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                    }

                    // This closes the fieldset opened before the legend.
                    __builder2.CloseElement();
                }
            }));
            __builder.CloseComponent();
        }
    }
}
