/*
 * Renders the help screen as a content page whose body lists the view model's help items, choosing
 * one of three layouts for each item from which of its optional fields are filled. Null items and
 * items with a blank title are dropped first, and a missing list leaves an empty container. Every
 * rendered element also carries the same bare ScopeId attribute.
 */
using System.Linq;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MobileHealthFund.Web.Components;

using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace MobileHealthFund.Web.Pages.Help
{
    [Route("/help")]
    public class HelpPage : ViewModelComponent<HelpViewModel>
    {
        /// <summary>
        /// Added as an attribute name with no value to each element below, so changing it changes
        /// the marker on all of them at once.
        /// </summary>
        private const string ScopeId = "b-fpqv1egra8";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(4, "div");
                contentBuilder.AddAttribute(5, "class", "help-container");
                contentBuilder.AddAttribute(6, ScopeId);

                // The null-conditional covers both a missing view model and a missing list; either
                // way the container div still opens and closes.
                if (ViewModel?.HelpItems != null)
                {
                    // Whitespace-only titles count as blank, and h?.Title also skips null entries,
                    // so item is never null below.
                    foreach (var item in ViewModel.HelpItems.Where(h => !string.IsNullOrWhiteSpace(h?.Title)))
                    {
                        // A URL plus a summary gives the full layout: heading, summary and a
                        // see-more link. A summary made only of spaces counts as missing, so that
                        // item falls through to the link-only branch.
                        if (!string.IsNullOrWhiteSpace(item.Url) && !string.IsNullOrWhiteSpace(item.WebSummary))
                        {
                            contentBuilder.OpenElement(7, "p");
                            contentBuilder.AddAttribute(8, ScopeId);

                            contentBuilder.OpenElement(9, "h2");
                            contentBuilder.AddAttribute(10, "class", "font-title-2");
                            contentBuilder.AddAttribute(11, ScopeId);
                            contentBuilder.AddContent(12, item.Title);
                            contentBuilder.CloseElement();

                            // Literal whitespace text between the sibling elements.
                            contentBuilder.AddMarkupContent(13, "\n\n                        ");

                            contentBuilder.OpenElement(14, "div");
                            contentBuilder.AddAttribute(15, "class", "font-body");
                            contentBuilder.AddAttribute(16, ScopeId);
                            contentBuilder.AddContent(17, item.WebSummary);
                            contentBuilder.CloseElement();

                            contentBuilder.AddMarkupContent(18, "\n\n                        ");

                            contentBuilder.OpenElement(19, "a");
                            contentBuilder.AddAttribute(20, "class", "font-body value ");
                            contentBuilder.AddAttribute(21, "href", item.Url);
                            contentBuilder.AddAttribute(22, "target", "_blank");
                            // Opens in a new tab; the rel values keep the opened page from
                            // reaching this window, send no referrer and mark the link as
                            // nofollow.
                            contentBuilder.AddAttribute(23, "rel", "noopener noreferrer nofollow");
                            contentBuilder.AddAttribute(24, ScopeId);
                            contentBuilder.AddContent(25, Resources.ContentUrlSeeMore);
                            contentBuilder.CloseElement();

                            contentBuilder.CloseElement();
                        }
                        else if (!string.IsNullOrWhiteSpace(item.Url))
                        {
                            contentBuilder.OpenElement(26, "div");
                            contentBuilder.AddAttribute(27, ScopeId);

                            contentBuilder.OpenElement(28, "a");
                            contentBuilder.AddAttribute(29, "class", "font-body-medium value ");
                            contentBuilder.AddAttribute(30, "href", item.Url);
                            contentBuilder.AddAttribute(31, "target", "_blank");
                            contentBuilder.AddAttribute(32, "rel", "noopener noreferrer nofollow");
                            contentBuilder.AddAttribute(33, ScopeId);
                            contentBuilder.AddContent(34, item.Title);
                            contentBuilder.CloseElement();

                            contentBuilder.CloseElement();
                        }
                        else if (!string.IsNullOrWhiteSpace(item.Text))
                        {
                            contentBuilder.OpenElement(35, "div");
                            contentBuilder.AddAttribute(36, "id", "title");
                            contentBuilder.AddAttribute(37, "class", "font-body-medium");
                            contentBuilder.AddAttribute(38, ScopeId);
                            contentBuilder.AddContent(39, new MarkupString(item.Title));
                            contentBuilder.CloseElement();

                            contentBuilder.OpenElement(40, "div");
                            contentBuilder.AddAttribute(41, "class", "font-subheadline content-card__content");
                            contentBuilder.AddAttribute(42, ScopeId);
                            contentBuilder.AddContent(43, new MarkupString(item.Text));
                            contentBuilder.CloseElement();
                        }
                    }
                }

                // Closes the container opened before the null check, keeping the tree balanced in
                // every case.
                contentBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
