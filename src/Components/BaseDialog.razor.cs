/*
 * Renders a confirmation-style dialog as a Blazor component by building its render tree by hand,
 * with an image, a title, optional markdown subtitle and body, optional child content and an
 * optional arrow button. The button's click runs Execute, which awaits the bound command and then
 * the bound delegate. The output depends only on the parameters and the injected asset helper, and
 * sections whose text is missing are left out entirely.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;

using MvvmCross.Commands;

namespace MobileHealthFund.Web.Components
{
    public class BaseDialog : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on the wrapper and each styled div, so the component's
        /// scoped stylesheet rules can match these elements.
        /// </summary>
        private const string CssScope = "b-nsbexgf71l";

        [Parameter]
        public bool ReduceButtonTopPading { get; set; }

        [Parameter]
        public bool PaddingForSubText { get; set; }

        [Parameter]
        public bool Failed { get; set; }

        [Parameter]
        public bool UseAlertForIcon { get; set; }

        [Parameter]
        public string MainText { get; set; }

        /// <summary>
        /// Markdown text
        /// </summary>
        [Parameter]
        public string Subtext { get; set; }

        [Parameter]
        public string BodyText { get; set; }

        [Parameter]
        public string Buttontext { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        /// <summary>
        /// With the default of true the arrow sits left of the button title; false moves it to the
        /// right.
        /// </summary>
        [Parameter]
        public bool ArrowIconOnLeft { get; set; } = true;

        [Parameter]
        public IMvxAsyncCommand Command { get; set; }

        /// <summary>
        /// Runs after Command when the button is clicked, so both may be set.
        /// </summary>
        [Parameter]
        public Func<Task> Function { get; set; }

        [Parameter]
        public bool ShowContent { get; set; }

        [Parameter]
        public Microsoft.AspNetCore.Components.RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Sequence numbers are fixed per source position, so the renderer can diff the tree
        /// between renders. Each branch below uses its own numbers, so switching branches is
        /// treated as a different component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, CssScope);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "base-page__container");
            builder.AddAttribute(4, CssScope);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "base-page__image");
            builder.AddAttribute(7, CssScope);
            // The alert icon overrides Failed: UseAlertForIcon=true with Failed=true still shows
            // content_alert. Otherwise Failed=true shows fail and false shows success.
            if (UseAlertForIcon)
            {
                builder.OpenComponent<SvgImage>(8);
                builder.AddAttribute(9, "Id", "content_alert");
                builder.AddAttribute(10, "ClassName", "center margin-auto");
                builder.AddAttribute(11, "Height", (int?)82);
                builder.AddAttribute(12, "Width", (int?)82);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SvgImage>(13);
                builder.AddAttribute(14, "Id", Failed ? "fail" : "success");
                builder.AddAttribute(15, "ClassName", "center margin-auto");
                builder.AddAttribute(16, "Height", (int?)82);
                builder.AddAttribute(17, "Width", (int?)82);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n        ");

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "base-page__title addClaimDialogTitle font-title-2");
            builder.AddAttribute(21, CssScope);
            // The cast makes MainText render as raw HTML instead of encoded text.
            builder.AddContent(22, (MarkupString)MainText);
            builder.CloseElement();

            // Subtext made only of whitespace is skipped here, but the body check below uses
            // IsNullOrEmpty, so whitespace-only BodyText still gets a div.
            if (!string.IsNullOrWhiteSpace(Subtext))
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "base-page__subtitle font-subheadline " + (PaddingForSubText ? "subtext_padding" : ""));
                builder.AddAttribute(25, CssScope);
                builder.OpenComponent<MarkdownLabel>(26);
                builder.AddAttribute(27, "Markdown", Subtext);
                builder.CloseComponent();
                builder.CloseElement();
            }

            if (!string.IsNullOrEmpty(BodyText))
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "base-page__bodytext font-subheadline");
                builder.AddAttribute(30, CssScope);
                builder.OpenComponent<MarkdownLabel>(31);
                builder.AddAttribute(32, "Markdown", BodyText);
                builder.AddAttribute(33, "IsSubhead", true);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // ChildContent renders only when ShowContent is true, whatever the caller passes in.
            if (ShowContent)
            {
                builder.AddContent(34, ChildContent);
            }

            // With no Buttontext the button div is omitted entirely, so Command and Function can
            // never be triggered.
            if (!string.IsNullOrEmpty(Buttontext))
            {
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", " " + (ReduceButtonTopPading ? "base-page__button_reduce_top_padding" : "base-page__button"));
                builder.AddAttribute(37, CssScope);
                // The arrow image is fetched once per render at 24 by 24 and passed to whichever
                // side ArrowIconOnLeft selects.
                IImage arrow = AssetHelper.GetSvgImg("ui_link_arrow", null, null, 24, 24);
                if (ArrowIconOnLeft)
                {
                    builder.OpenComponent<Button>(38);
                    builder.AddAttribute(39, "IconLeft", arrow);
                    builder.AddAttribute(40, "title", Buttontext);
                    builder.AddAttribute(41, "Function", new Func<Task>(Execute));
                    builder.AddAttribute(42, "style", ButtonStyle.Arrow);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<Button>(43);
                    builder.AddAttribute(44, "IconRight", arrow);
                    builder.AddAttribute(45, "title", Buttontext);
                    builder.AddAttribute(46, "Function", new Func<Task>(Execute));
                    builder.AddAttribute(47, "style", ButtonStyle.Arrow);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Awaits Command with a null parameter, then Function, one after the other. If the command
        /// throws, Function never runs, and if neither is set the click does nothing.
        /// </summary>
        private async Task Execute()
        {
            if (Command != null)
            {
                await Command.ExecuteAsync(null);
            }

            if (Function != null)
            {
                await Function();
            }
        }
    }
}
