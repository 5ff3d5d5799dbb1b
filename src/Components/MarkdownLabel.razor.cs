/*
 * Turns a small markdown subset into an HTML string inside a span that carries this instance's
 * UniqueId as its data-id. Ordinary links become anchors, while the four action words become
 * href="#" anchors marked with a data attribute. After rendering, the component asks the page
 * script addClickListener to send clicks on those marked anchors inside its own span back to the
 * JSInvokable handlers, through a DotNetObjectReference. The handlers run commands on
 * NavigationHelper.CurrentViewModel, and Dispose releases the reference.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Helpers;
using MvvmCross.Commands;
using System.Linq;
using System.Net;
using System.Text;

namespace MobileHealthFund.Web.Components
{
    /// <summary>
    /// Converts simple markdown into html using text and link hyperlinks
    /// <code>
    /// Supported markdown syntaxes:
    /// **bolded**
    /// [link text](url)
    /// [link text](action) where action is contact, terms, paymentWithAmount or rebate
    /// </code>
    /// </summary>
    public class MarkdownLabel : ComponentBase, IDisposable
    {
        /// <summary>
        /// The javascript unique Id
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        /// <summary>
        /// Object reference for javascript calls
        /// </summary>
        private DotNetObjectReference<MarkdownLabel> DotNetHelper;

        /// <summary>
        /// The markdown whose links have their click listeners
        /// </summary>
        private string ListenedMarkdown;

        /// <summary>
        /// Markdown to convert to HTML
        /// </summary>
        [Parameter]
        public string Markdown { get; set; }

        /// <summary>
        /// Bold is rendered as h3 if this is true
        /// </summary>
        [Parameter]
        public bool IsSubhead { get; set; } = false;

        [Inject]
        IJSRuntime JS { get; set; }

        /// <summary>
        /// Passed to the payment command when a paymentWithAmount link is clicked. It is 0 unless
        /// set.
        /// </summary>
        [Parameter]
        public double PaymentAmount { get; set; } = 0;

        [Parameter]
        public IMvxAsyncCommand ContactCommand { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public NavigationHelper NavigationHelper { get; set; }

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "markdown-label");
            // The listeners select on this data-id, so two labels on one page do not pick up each
            // other's links.
            builder.AddAttribute(2, "data-id", UniqueId);
            builder.AddContent(3, HtmlString());
            builder.CloseElement();
        }

        /// <summary>
        /// render the markdown string as HTML
        /// </summary>
        private MarkupString HtmlString()
        {
            // Null, empty or whitespace markdown yields empty markup.
            if (string.IsNullOrWhiteSpace(Markdown))
                return new MarkupString("");
            var output = new StringBuilder();
            var index = 0;
            // Each pass copies the plain text up to the next special character into a span, then
            // handles that character and moves index past what it used. An unclosed construct
            // writes the rest as a span and ends the loop. Example: "a **b** c" gives "<span>a
            // </span><strong>b</strong><span> c</span>".
            while (index < Markdown.Length)
            {
                // Only '*', '[', ']' and carriage return are special. A '\n' passes through as
                // text, so "\r\n" becomes a line break followed by a newline at the start of the
                // next span.
                var pos = Markdown.IndexOfAny(new[] { '*', '[', ']', '\r' }, index);
                if (pos == -1)
                {
                    output.AppendFormat("<span>{0}</span>", Markdown[index..]);
                    break;
                }
                if (pos > index)
                {
                    output.AppendFormat("<span>{0}</span>", Markdown.Substring(index, pos - index));
                }
                if (Markdown[pos] == '*')
                {
                    // Bold is read as two asterisks: the text starts two characters after the
                    // first '*' and ends at the next '*', and index then skips the closing pair.
                    // When fewer than two characters remain, or no closing '*' exists, the rest is
                    // written as a plain span.
                    var closePos = pos + 2 <= Markdown.Length ? Markdown.IndexOf('*', pos + 2) : -1;
                    if (closePos == -1)
                    {
                        output.AppendFormat("<span>{0}</span>", Markdown[pos..]);
                        break;
                    }
                    var text = Markdown[(pos + 2)..closePos];
                    // With IsSubhead the bold run becomes an h3 heading instead of strong.
                    if (IsSubhead)
                        output.AppendFormat("<h3>{0}</h3>", text);
                    else
                        output.AppendFormat("<strong>{0}</strong>", text);
                    index = closePos + 2;
                }
                else if (Markdown[pos] == '[')
                {
                    var closePos = Markdown.IndexOf(']', pos + 1);
                    if (closePos == -1)
                    {
                        output.AppendFormat("<span>{0}</span>", Markdown[pos..]);
                        break;
                    }
                    // Link text is HTML-encoded before it goes into any anchor.
                    var text = WebUtility.HtmlEncode(Markdown[(pos + 1)..closePos]);

                    // If no '(' or no ')' follows the ']', only the bracketed part "[text]" is
                    // written and the loop ends, so the markdown after it is not rendered.
                    var openLinkPos = Markdown.IndexOf('(', closePos + 1);
                    if (openLinkPos == -1)
                    {
                        output.AppendFormat("<span>{0}</span>", Markdown.Substring(pos, closePos - pos + 1));
                        break;
                    }
                    var closeLinkPos = Markdown.IndexOf(')', openLinkPos + 1);
                    if (closeLinkPos == -1)
                    {
                        output.AppendFormat("<span>{0}</span>", Markdown.Substring(pos, closePos - pos + 1));
                        break;
                    }
                    // The href is everything between '(' and ')', untrimmed, so "[Call](contact)"
                    // yields the href "contact".
                    var href = Markdown.Substring(openLinkPos + 1, closeLinkPos - openLinkPos - 1);

                    if (!string.IsNullOrWhiteSpace(href))
                    {
                        // The action words match without regard to case but must match exactly, so
                        // "Contact" matches and " contact" does not. Each becomes an href="#"
                        // anchor whose data attribute is the selector that OnAfterRenderAsync
                        // wires.
                        if (href.Equals("contact", StringComparison.InvariantCultureIgnoreCase))
                        {
                            output.AppendFormat("<a href=\"#\" data-contact>{0}</a>", text);
                        }
                        else if (href.Equals("terms", StringComparison.InvariantCultureIgnoreCase))
                        {
                            output.AppendFormat("<a href=\"#\" data-terms>{0}</a>", text);
                        }
                        else if (href.Equals("paymentWithAmount", StringComparison.InvariantCultureIgnoreCase))
                        {
                            output.AppendFormat("<a href=\"#\" data-paymentWithAmount>{0}</a>", text);
                        }
                        else if (href.Equals("rebate", StringComparison.InvariantCultureIgnoreCase))
                        {
                            output.AppendFormat("<a href=\"#\" data-rebate>{0}</a>", text);
                        }
                        else if (IsScriptHref(href))
                        {
                            // A script-scheme href renders as an anchor without an href, showing
                            // just the text.
                            output.AppendFormat("<a>{0}</a>", text);
                        }
                        else if (href.StartsWith("https://"))
                        {
                            output.AppendFormat("<a href=\"{0}\" target=\"_blank\">{1}</a>", WebUtility.HtmlEncode(href), text);
                        }
                        else
                        {
                            // Any other href, relative or with another scheme, is used as it
                            // stands after encoding.
                            output.AppendFormat("<a href=\"{0}\">{1}</a>", WebUtility.HtmlEncode(href), text);
                        }
                    }
                    else
                    {
                        // A blank href gives an anchor with no target.
                        output.AppendFormat("<a>{0}</a>", text);
                    }

                    // Resumes after the closing ')'.
                    index = closeLinkPos + 1;
                }
                else if (Markdown[pos] == ']')
                {
                    // A ']' that no link has used is written as text.
                    output.AppendFormat("<span>{0}</span>", Markdown.Substring(pos, 1));
                    index = pos + 1;
                }
                else if (Markdown[pos] == '\r')
                {
                    output.Append("<br/>");
                    index = pos + 1;
                }
            }
            return new MarkupString(output.ToString());
        }

        private static bool IsScriptHref(string href)
        {
            // The scheme is the part before the first colon, with whitespace and control
            // characters removed and then lowercased, so "Java Script:x" still counts as
            // javascript. An href without a colon has no scheme and is not blocked.
            var colon = href.IndexOf(':');
            if (colon == -1)
                return false;
            var scheme = new string(href[..colon].Where(c => !char.IsWhiteSpace(c) && !char.IsControl(c)).ToArray()).ToLowerInvariant();
            return scheme == "javascript" || scheme == "vbscript" || scheme == "data";
        }

        /// <summary>
        /// Adds javascript ending code that uses callback methods implemented here
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The string handler names passed here must match the [JSInvokable] method names below
            // exactly. Links are wired once for each markdown rendered, so a re-render adds no second
            // listener, while links that arrive with new markdown still get theirs.
            if (Markdown == ListenedMarkdown)
                return;
            // This is recorded before the awaits, so a render that happens while the listeners are
            // being added returns early instead of wiring them twice. When Markdown and the
            // recorded value are both null, as on a first render with no markdown, nothing is
            // wired.
            ListenedMarkdown = Markdown;
            // One reference is created on first use and reused when the markdown changes. Dispose
            // releases it.
            DotNetHelper ??= DotNetObjectReference.Create(this);
            try
            {
                // Each call passes the container selector, the link selector that HtmlString emits
                // and the handler name. Renaming a data attribute in one place needs the same
                // change in the other.
                await JS.InvokeVoidAsync("addClickListener", DotNetHelper, $"[data-id='{UniqueId}']", "[data-contact]", "JsContactClickHandler");
                await JS.InvokeVoidAsync("addClickListener", DotNetHelper, $"[data-id='{UniqueId}']", "[data-terms]", "JsTermsClickHandler");
                await JS.InvokeVoidAsync("addClickListener", DotNetHelper, $"[data-id='{UniqueId}']", "[data-paymentWithAmount]", "JsPaymentWithAmountHandler");
                await JS.InvokeVoidAsync("addClickListener", DotNetHelper, $"[data-id='{UniqueId}']", "[data-rebate]", "JsRebateHandler");
            }
            catch (ObjectDisposedException)
            {
                // The label was removed while its links were being wired, and Dispose has
                // released the reference.
            }
        }

        /// <summary>
        /// Javascript callback for contact link
        /// </summary>
        [JSInvokable]
        public void JsContactClickHandler()
        {
            // Runs the current view model's contact command with no parameter.
            NavigationHelper.CurrentViewModel.ContactUsOnPortalCommand.ExecuteAsync();
        }

        /// <summary>
        /// Javascript callback for terms link
        /// </summary>
        [JSInvokable]
        public async Task JsTermsClickHandler()
        {
            await NavigationHelper.CurrentViewModel.OpenTermsCommand.ExecuteAsync(null);
        }

        /// <summary>
        /// Javascript callback for paymentWithAmount link
        /// </summary>
        [JSInvokable]
        public void JsPaymentWithAmountHandler()
        {
            // Payment and rebate links do nothing for a user who is not signed in. The payment
            // link passes PaymentAmount as the command parameter.
            if (AuthenticationHelper.IsAuthenticated)
            {
                NavigationHelper.CurrentViewModel.OpenPaymentCommand.ExecuteAsync(PaymentAmount);
            }
        }

        [JSInvokable]
        public void JsRebateHandler()
        {
            if (AuthenticationHelper.IsAuthenticated)
            {
                NavigationHelper.CurrentViewModel.OpenRebateCommand.ExecuteAsync(null);
            }
        }

        public void Dispose()
        {
            // The null check is needed because the reference exists only after a render that wired
            // links.
            DotNetHelper?.Dispose();
        }
    }
}
