/*
 * Renders the tax statements page inside a shared content page whose header lets the user pick a
 * household member, and shows either a list of download buttons or an empty state. The page reads
 * everything from the view model: the member list, the selected person, an optional information
 * notice and the statements. Picking a member in the header runs the view model's member-update
 * command with that person's id. Clicking a statement, or pressing Enter on it, runs the download
 * command first and only then passes the resulting file content to a browser-side save function.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.TaxStatements;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Fusion.MobileHealthFund.Core;
using Microsoft.AspNetCore.Components.Web;

namespace MobileHealthFund.Web.Pages.TaxStatements
{
    [Route("/taxstatements")]
    [Layout(typeof(MenuLayout))]
    public class TaxStatementsPage : ViewModelComponent<TaxStatementsViewModel>
    {
        /// <summary>
        /// Added as a bare attribute on each element this page renders, so the page's scoped styles
        /// can match them.
        /// </summary>
        private const string CssScope = "b-lhux40mwww";

        /// <summary>
        /// Sequence numbers must stay constant for each call site so the renderer can diff one
        /// render against the next.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);

            // Maps each person id, as text, to their given name; for ids 7 and 9 the keys are "7"
            // and "9". It is null when there is no membership or people list, and ToDictionary
            // throws if two people share an id.
            IDictionary<string, string> headerSelectorItems = ViewModel.Membership?.People?.ToDictionary(p => p.PersonId.ToString(), p => p.GivenName);
            __builder.AddAttribute(2, "HeaderSelectorItems", headerSelectorItems);
            // Uses the same string form as the dictionary keys so the header can match the
            // selected entry.
            __builder.AddAttribute(3, "SelectedHeaderItem", ViewModel.SelectedPerson?.PersonId.ToString());
            // The header reports the chosen id as an int, which goes straight to
            // UpdateSelectedHeaderItem.
            __builder.AddAttribute(4, "OnHeaderSelected", EventCallback.Factory.Create<int>(this, UpdateSelectedHeaderItem));
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildContent);
            __builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            // When there are no statements, the else branch shows an icon and a message instead of
            // the list.
            if (ViewModel.HasStatements)
            {
                // The notice appears only when the title has visible text; the message is passed
                // through even if it is null.
                if (!string.IsNullOrWhiteSpace(ViewModel.InformationTitle))
                {
                    builder.OpenComponent<InformationNotification>(6);
                    builder.AddAttribute(7, "Title", ViewModel.InformationTitle);
                    builder.AddAttribute(8, "Message", ViewModel.InformationMessage);
                    builder.CloseComponent();
                }

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "items-container");
                builder.AddAttribute(11, CssScope);
                // Each iteration has its own taxStatement variable, so every button's handlers
                // capture and download their own statement. The repeated sequence numbers inside
                // the loop are expected.
                foreach (var taxStatement in ViewModel.TaxStatements)
                {
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "download-button-container font-subheadline");
                    builder.AddAttribute(14, CssScope);

                    builder.OpenElement(15, "a");
                    builder.AddAttribute(16, "title", Resources.Download);
                    builder.AddAttribute(17, "id", "");
                    builder.AddAttribute(18, "tabindex", "0");
                    builder.AddAttribute(19, "class", "download-button | u-focus-keyboard--navigation");
                    // A click passes no key code, so DownloadClicked skips the key check and
                    // always downloads.
                    builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await DownloadClicked(taxStatement)));
                    // A key press passes its code; for example, Space returns early, and only
                    // Enter or NumpadEnter start a download.
                    builder.AddAttribute(21, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, async (KeyboardEventArgs arg) => await DownloadClicked(taxStatement, arg.Code)));
                    builder.AddAttribute(22, CssScope);

                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "download-document-icon-left");
                    builder.AddAttribute(25, CssScope);
                    builder.OpenComponent<SvgImage>(26);
                    builder.AddAttribute(27, "Id", "display_document");
                    builder.AddAttribute(28, "Height", (int?)24);
                    builder.AddAttribute(29, "Width", (int?)24);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(30, "\n                        ");

                    builder.OpenElement(31, "div");
                    builder.AddAttribute(32, "id");
                    builder.AddAttribute(33, "class", "download-button-title font-subheadline");
                    builder.AddAttribute(34, CssScope);
                    builder.OpenElement(35, "label");
                    builder.AddAttribute(36, CssScope);
                    builder.AddContent(37, taxStatement.Description);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(38, "\n                        ");

                    builder.OpenElement(39, "div");
                    builder.AddAttribute(40, "class", "download-document-icon-right");
                    builder.AddAttribute(41, CssScope);
                    builder.OpenComponent<SvgImage>(42);
                    builder.AddAttribute(43, "Id", "display_download");
                    builder.AddAttribute(44, "Height", (int?)24);
                    builder.AddAttribute(45, "Width", (int?)24);
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "empty");
                builder.AddAttribute(48, CssScope);
                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "img-div");
                builder.AddAttribute(51, CssScope);
                builder.OpenComponent<SvgImage>(52);
                builder.AddAttribute(53, "Id", "content_header_statements");
                builder.AddAttribute(54, "Width", (int?)80);
                builder.AddAttribute(55, "Height", (int?)80);
                builder.AddAttribute(56, "ClassName", "horizontal-center");
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(57, "\n            ");
                builder.OpenComponent<SmartLabel>(58);
                builder.AddAttribute(59, "Text", Resources.YouDontHaveAnyStatements);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        private async Task DownloadClicked(TaxStatement taxStatement, string keyCode = null)
        {
            // A null key code means a mouse click and goes on to the download.
            if (keyCode is not null && keyCode != "Enter" && keyCode != "NumpadEnter")
            {
                return;
            }

            // The command runs to completion first, because the save step below reads FileContent
            // from the same statement object.
            await ViewModel.DownloadTaxStatementCommand.ExecuteAsync(taxStatement);

            // If the command leaves FileContent blank, nothing is sent to the browser and no file
            // is saved.
            if (!string.IsNullOrWhiteSpace(taxStatement.FileContent))
            {
                // The name is the Year value appended as is, with no padding, followed by a .pdf
                // extension.
                var displayFileName = $"TaxStatement{taxStatement.Year}.pdf";

                // Hands the display name and the content string to the browser-side saveAsFile
                // function.
                await JS.InvokeVoidAsync("saveAsFile", displayFileName, taxStatement.FileContent);
            }
        }

        private void UpdateSelectedHeaderItem(int personid)
        {
            // Receives the id from the header's OnHeaderSelected callback.
            ViewModel.UpdateMemberCommand.Execute(personid);
        }
    }
}
