/*
 * Renders a notice box by hand through a RenderTreeBuilder. An outer div takes its style class and
 * ARIA role from Style and holds an optional icon. A content div follows with whichever of title,
 * text and markdown are not blank, then either a link to a page or a button that runs an action.
 * When DismissCommand is set, a close button comes last.
 */
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Shared
{
    /// <summary>
    /// A notice box: an icon for its style, a title, plain text or markdown, an optional link
    /// (a page or an action) and, when it can be dismissed, a close button.
    /// </summary>
    public class Alert : ComponentBase
    {
        [Inject] public AssetHelper AssetHelper { get; set; }

        [Parameter] public string Title { get; set; }

        [Parameter] public string Text { get; set; }

        /// <summary>Markdown, shown through MarkdownLabel, so its links can run app actions.</summary>
        [Parameter] public string MarkDownMessage { get; set; }

        /// <summary>The amount a payment link in the markdown pays.</summary>
        [Parameter] public double PaymentAmount { get; set; }

        /// <summary>A page with more about the notice.</summary>
        [Parameter] public string Link { get; set; }

        [Parameter] public string LinkLabel { get; set; }

        /// <summary>What the link does when it opens no page.</summary>
        [Parameter] public Action LinkCommand { get; set; }

        /// <summary>Set when the notice may be closed.</summary>
        [Parameter] public Action DismissCommand { get; set; }

        [Parameter] public AlertStyle Style { get; set; }

        [Parameter] public bool HasIcon { get; set; } = true;

        /// <summary>
        /// Warning and Error share one icon, and every other style gets the info icon.
        /// </summary>
        private string IconId => Style switch
        {
            AlertStyle.Warning => "alert_warning",
            AlertStyle.Error => "alert_warning",
            _ => "info_warning",
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals tied to their source position, so the renderer
            // can match elements across renders; each number is used once.
            builder.OpenElement(0, "div");
            // For example, Style Warning gives the class "alert alert--warning".
            builder.AddAttribute(1, "class", "alert alert--" + Style.ToString().ToLowerInvariant());
            // Error takes role alert, which asks screen readers to announce at once; other styles
            // take the quieter status role.
            builder.AddAttribute(2, "role", Style == AlertStyle.Error ? "alert" : "status");

            // The icon is drawn at 24 by 24 unless HasIcon is false, and HasIcon defaults to true.
            if (HasIcon)
            {
                builder.OpenComponent<SvgImage>(3);
                builder.AddAttribute(4, "Id", IconId);
                builder.AddAttribute(5, "Width", (int?)24);
                builder.AddAttribute(6, "Height", (int?)24);
                builder.AddAttribute(7, "ClassName", "alert__icon");
                builder.CloseComponent();
            }

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "alert__content");
            // Title, Text and markdown each render only when not null, empty or whitespace, so a
            // notice may show just some of them.
            if (!string.IsNullOrWhiteSpace(Title))
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "alert__title font-body-medium");
                builder.AddContent(12, Title);
                builder.CloseElement();
            }
            if (!string.IsNullOrWhiteSpace(Text))
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "alert__text font-subheadline");
                builder.AddContent(15, Text);
                builder.CloseElement();
            }
            if (!string.IsNullOrWhiteSpace(MarkDownMessage))
            {
                // The markdown goes to MarkdownLabel together with PaymentAmount, which the
                // payment links in the markdown use.
                builder.OpenComponent<MarkdownLabel>(16);
                builder.AddAttribute(17, "Markdown", MarkDownMessage);
                builder.AddAttribute(18, "PaymentAmount", PaymentAmount);
                builder.CloseComponent();
            }
            // Link takes precedence over LinkCommand: when both are set, only the page link
            // renders.
            if (!string.IsNullOrWhiteSpace(Link))
            {
                builder.OpenElement(19, "a");
                builder.AddAttribute(20, "class", "alert__link");
                builder.AddAttribute(21, "href", Link);
                builder.AddAttribute(22, "target", "_blank");
                // A blank LinkLabel falls back to the find-out-more resource text, but only for
                // page links.
                builder.AddContent(23, string.IsNullOrWhiteSpace(LinkLabel) ? Fusion.MobileHealthFund.Core.Resources.FindOutMore : LinkLabel);
                builder.CloseElement();
            }
            else if (LinkCommand != null)
            {
                // The action button shows LinkLabel as given, so a blank label leaves it with no
                // text.
                builder.OpenElement(24, "button");
                builder.AddAttribute(25, "type", "button");
                builder.AddAttribute(26, "class", "alert__link btn-link");
                // The callback is created with this component as its receiver, so the alert
                // re-renders after the action runs.
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LinkCommand));
                builder.AddContent(28, LinkLabel);
                builder.CloseElement();
            }
            // Closes the content div, so the dismiss button sits beside the content and not inside
            // it.
            builder.CloseElement();

            if (DismissCommand != null)
            {
                builder.OpenElement(29, "button");
                builder.AddAttribute(30, "type", "button");
                builder.AddAttribute(31, "class", "alert__dismiss btn-link");
                // The visible content is only "×", so the aria-label gives screen readers a name
                // for the button.
                builder.AddAttribute(32, "aria-label", Fusion.MobileHealthFund.Core.Resources.Dismiss);
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DismissCommand));
                builder.AddContent(34, "×");
                builder.CloseElement();
            }
            // Closes the outer div opened at the top.
            builder.CloseElement();
        }
    }
}
