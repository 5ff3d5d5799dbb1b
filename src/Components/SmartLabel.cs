/*
 * Turns a plain text string into a paragraph that can hold bullet lists, contact links and line
 * breaks. Assigning Text runs ProcessText, which recursively cuts the text into a flat list of
 * LabelData segments stored in _labelDatas. BuildRenderTree walks that list and writes an anchor,
 * a ul with li items, a br or plain text for each segment. Clicking a link sends the user to one
 * of two contact pages, chosen by authentication state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Helpers;
using MvvmCross.Commands;

namespace MobileHealthFund.Web.Components
{
    public class SmartLabel : ComponentBase
    {
        /// <summary>
        /// Segments of the current Text. They are rebuilt by TextChanged and read only by
        /// BuildRenderTree.
        /// </summary>
        private IList<LabelData> _labelDatas = new List<LabelData>();

        private string _text;

        [Parameter]
        public string Text
        {
            get => _text;
            // The comparison stops the text from being reprocessed when a parent re-render passes
            // the same value again. Processing runs inside the setter, so it happens while
            // parameters are assigned.
            set
            {
                if (_text != value)
                {
                    _text = value;
                    TextChanged(value);
                }
            }
        }

        [Parameter]
        public IMvxAsyncCommand ContactCommand { get; set; }

        [Parameter]
        public bool DisableMargin { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public ContactUsWebViewModel ContactUsWebViewModel { get; set; }

        [Inject]
        public ContactUsViewModel ContactUsViewModel { get; set; }

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        private void TextChanged(string labelText)
        {
            // Cleared first, so a null or empty Text leaves an empty paragraph.
            _labelDatas.Clear();

            if (!string.IsNullOrEmpty(labelText))
            {
                foreach (var item in ProcessText(labelText))
                {
                    _labelDatas.Add(item);
                }
            }

            StateHasChanged();
        }

        /// <summary>
        /// Authenticated users go to contactusweb with ContactUsWebViewModel set through
        /// NavigationHelper; everyone else goes to contactus with ContactUsViewModel. The view
        /// model is set before navigation in both branches.
        /// </summary>
        private async Task LinkClicked()
        {
            if (AuthenticationHelper.IsAuthenticated)
            {
                NavigationHelper.SetCurrentViewModel(ContactUsWebViewModel);
                NavigationManager.NavigateTo("contactusweb", false, false);
            }
            else
            {
                NavigationHelper.SetCurrentViewModel(ContactUsViewModel);
                NavigationManager.NavigateTo("contactus", false, false);
            }
        }

        /// <summary>
        /// Rules apply in order: bullets, then the contact link text, then carriage returns, else
        /// the text stays plain. Text before the first bullet and after the list line is processed
        /// again, so it can still produce links, breaks or further lists.
        /// </summary>
        private IList<LabelData> ProcessText(string text)
        {
            List<LabelData> outputSegments = new();

            if (text.Contains("•"))
            {
                int bulletpointIndex = text.IndexOf('•');

                string searchText = text.Substring(bulletpointIndex);

                int lastBulletPointIndex = searchText.LastIndexOf('•');

                // The search is limited to the text from the last bullet onward, so the list runs
                // to the end of the line holding the last bullet.
                int nextLineIndex = searchText.Substring(lastBulletPointIndex).IndexOf('\n');

                string listSearchText;

                // Maps the newline offset back into the full text. Worked example with "Intro\n•
                // a\n• b\nEnd": bulletpointIndex is 6, lastBulletPointIndex is 4 inside searchText
                // and nextLineIndex is 3, giving 13. The list text is then "• a\n• b" and
                // remainingText is "\nEnd".
                int nextLineLocation = nextLineIndex + bulletpointIndex + lastBulletPointIndex;
                string remainingText = string.Empty;

                string firstSegment = text.Substring(0, bulletpointIndex);

                // If no newline follows the last bullet, the list runs to the end of the text and
                // remainingText stays empty.
                if (nextLineIndex == -1)
                {
                    listSearchText = text.Substring(bulletpointIndex);
                }
                else
                {
                    listSearchText = text.Substring(bulletpointIndex, nextLineLocation - bulletpointIndex);
                    remainingText = text.Substring(nextLineLocation);
                }

                // RemoveEmptyEntries drops the empty piece before the first bullet. The chunks are
                // stored untrimmed, so " a\n" from the example becomes an item as written.
                string[] chunks = listSearchText.Split('•', StringSplitOptions.RemoveEmptyEntries);

                var unorderedListLabelData = new LabelData
                {
                    ElementType = ElementType.UnorderedList,
                    InnerLabels = new List<LabelData>()
                };

                foreach (string chunk in chunks)
                {
                    if (!string.IsNullOrWhiteSpace(chunk.Replace("•", string.Empty).Trim()))
                    {
                        unorderedListLabelData.InnerLabels.Add(new LabelData { ElementType = ElementType.ListItem, Text = chunk });
                    }
                }

                var firstSegmentLabelData = ProcessText(firstSegment);

                foreach (var item in firstSegmentLabelData)
                {
                    outputSegments.Add(item);
                }

                outputSegments.Add(unorderedListLabelData);

                // A whitespace-only tail, such as a lone newline, adds no segments.
                if (!string.IsNullOrWhiteSpace(remainingText))
                {
                    var remainingTextLabelData = ProcessText(remainingText);
                    foreach (var item in remainingTextLabelData)
                    {
                        outputSegments.Add(item);
                    }
                }
            }
            else if (text.Contains(Resources.ContactUsLink))
            {
                // StringSplitOptions.None keeps empty pieces, so n occurrences give n+1 pieces
                // with a Link segment between each pair. Text that begins with the link yields an
                // empty first text segment.
                string[] textContactUsLink = text.Split(new string[] { Resources.ContactUsLink }, StringSplitOptions.None);

                for (int i = 0; i < textContactUsLink.Length; i++)
                {
                    outputSegments.Add(new LabelData
                    {
                        Text = textContactUsLink[i]
                    });

                    if (i != textContactUsLink.Length - 1)
                    {
                        outputSegments.Add(new LabelData
                        {
                            Text = Resources.ContactUsLink,
                            ElementType = ElementType.Link
                        });
                    }
                }
            }
            else if (text.IndexOf('\r') != -1)
            {
                // Only '\r' splits here; the '\n' of a "\r\n" pair starts the next segment and is
                // removed by Trim. Whitespace-only segments are skipped, but their breaks are
                // kept: "a\r\r b" gives "a", Break, Break, "b".
                string[] segments = text.Split('\r');

                for (int i = 0; i < segments.Length; i++)
                {
                    if (!string.IsNullOrWhiteSpace(segments[i]))
                    {
                        outputSegments.Add(new LabelData { Text = segments[i].Trim() });
                    }

                    if (i != segments.Length - 1)
                    {
                        outputSegments.Add(new LabelData { ElementType = ElementType.Break });
                    }
                }
            }
            else
            {
                outputSegments.Add(new LabelData { Text = text });
            }

            return outputSegments;
        }

        /// <summary>
        /// All segments go into one p element. Each kind of segment reuses fixed sequence numbers
        /// on every loop pass, which Blazor allows inside loops.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", DisableMargin ? "no-margin" : string.Empty);

            foreach (var labelData in _labelDatas)
            {
                if (labelData.ElementType == ElementType.Link)
                {
                    builder.OpenElement(2, "a");
                    // Every link segment runs the same LinkClicked navigation, whatever its text.
                    builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await LinkClicked()));
                    builder.AddContent(4, labelData.Text);
                    builder.CloseElement();
                }
                else if (labelData.ElementType == ElementType.UnorderedList)
                {
                    builder.OpenElement(5, "ul");
                    // ProcessText always sets InnerLabels for lists. This guard only matters for a
                    // list segment built some other way.
                    if (labelData.InnerLabels != null)
                    {
                        foreach (var innerLabel in labelData.InnerLabels)
                        {
                            builder.OpenElement(6, "li");
                            builder.AddContent(7, innerLabel.Text);
                            builder.CloseElement();
                        }
                    }
                    builder.CloseElement();
                }
                else if (labelData.ElementType == ElementType.Break)
                {
                    // Raw markup is used only for the fixed br tag. Segment text goes through
                    // AddContent, which HTML-encodes it.
                    builder.AddMarkupContent(8, "<br>");
                }
                else
                {
                    builder.AddContent(9, labelData.Text);
                }
            }

            builder.CloseElement();
        }

        /// <summary>
        /// None is the default and renders as plain text. ListItem appears only inside InnerLabels.
        /// </summary>
        internal enum ElementType
        {
            None,
            Link,
            UnorderedList,
            ListItem,
            Break
        }

        internal class LabelData
        {
            public ElementType ElementType { get; set; }

            public IList<LabelData> InnerLabels { get; set; }

            public string Text { get; set; }
        }
    }
}
