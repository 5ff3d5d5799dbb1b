/*
 * Renders a standard content page from a view model, built directly in C# through the render tree
 * builder rather than from markup. BuildRenderTree picks one of two layouts: a plain page, or an
 * EditForm whose submit runs UpdateFunction. Both layouts share the title, a BaseContentCard
 * wrapping the caller's content, and a button row. Most text falls back from the component's
 * parameters to the matching ViewModel values. The card's body comes from RenderCardContent, which
 * shows notifications from the ViewModel and may replace the caller's content with a retry alert.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components {
    public class BaseContentPage : ComponentBase {

        /// <summary>
        /// Added as a bare attribute to every HTML element this class opens, so styles scoped to
        /// that attribute match these elements.
        /// </summary>
        private const string ScopeId = "b-85bvmkhc6y";

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        /// <summary>
        /// Passing an UpdateFunction is what switches the page into form mode.
        /// </summary>
        private bool _isUpdate => UpdateFunction != null;

        [Parameter]
        public BaseViewModel ViewModel { get; set; }

        [Parameter]
        public string Title { get; set; }

        [Parameter]
        public string Subtitle { get; set; }

        [Parameter]
        public bool SubtitleDisabled { get; set; }

        [Parameter]
        public bool HideBackBtn { get; set; }

        [Parameter]
        public bool FullWidthBtns { get; set; }

        [Parameter]
        public bool AddContainerGap { get; set; }

        [Parameter]
        public bool AddTopMargin { get; set; }

        [Parameter]
        public bool AddBottomMargin { get; set; }

        [Parameter]
        public string NextBtnText { get; set; }

        [Parameter]
        public Func<Task> UpdateFunction { get; set; }

        [Parameter]
        public Func<Task> LeftBtnFunction { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public string LeftBtnText { get; set; }

        [Parameter]
        public string RightBtnText { get; set; }

        [Parameter]
        public Func<Task> RightBtnFunction { get; set; }

        [Parameter]
        public bool ContentPaddingDisabled { get; set; }

        [Parameter]
        public IDictionary<string, string> HeaderSelectorItems { get; set; }

        [Parameter]
        public string SelectedHeaderItem { get; set; }

        [Parameter]
        public EventCallback<int> OnHeaderSelected { get; set; }

        [Parameter]
        public bool UseIsBusyForButtons { get; set; }

        /// <summary>
        /// An empty model is enough here because EditForm requires a model, and the form only
        /// serves to turn the submit button into an UpdateFunction call.
        /// </summary>
        private class DummyFormModel { }
        private DummyFormModel _model = new DummyFormModel();

        /// <summary>
        /// A null ViewModel renders nothing, because every later step reads from it. The suspended
        /// banner is emitted before either layout, so it appears above both the form and the plain
        /// page.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            if (ViewModel == null) {
                return;
            }

            if (ViewModel.IsMembershipSuspended) {
                RenderSuspendedBanner(builder);
            }

            if (_isUpdate) {
                RenderUpdateForm(builder);
                return;
            }

            RenderPage(builder);
        }

        /// <summary>
        /// Sequence numbers 0 to 19 belong to the banner, and each render method uses its own
        /// range. Changing a number alters how Blazor diffs the frames between renders.
        /// </summary>
        private void RenderSuspendedBanner(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "membershipSuspended-banner font-body-medium");
            builder.AddAttribute(2, ScopeId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "membershipSuspended-banner-icon");
            builder.AddAttribute(5, ScopeId);
            builder.OpenElement(6, "svg");
            builder.AddAttribute(7, "alt", "Warning");
            builder.AddAttribute(8, "class", "center margin-auto");
            builder.AddAttribute(9, "height", "16");
            builder.AddAttribute(10, "width", "16");
            builder.AddAttribute(11, ScopeId);
            builder.OpenElement(12, "use");
            builder.AddAttribute(13, "href", AssetHelper.GetSvgPath("alert_warning"));
            builder.AddAttribute(14, ScopeId);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The newline mirrors the whitespace the markup would produce between the icon and the
            // text.
            builder.AddMarkupContent(15, "\n");

            builder.OpenElement(16, "span");
            builder.AddAttribute(17, ScopeId);
            builder.OpenComponent<MarkdownLabel>(18);
            builder.AddAttribute(19, "Markdown", Resources.MembershipSuspended);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// A Title that is null, empty or whitespace falls back to ViewModel.Title. Both layouts
        /// call this method, so the title behaves the same in each.
        /// </summary>
        private void RenderTitle(RenderTreeBuilder builder) {
            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "page__title-container");
            builder.AddAttribute(202, ScopeId);
            builder.OpenElement(203, "h1");
            builder.AddAttribute(204, "class", "page__title font-page-title");
            builder.AddAttribute(205, ScopeId);
            builder.AddContent(206, string.IsNullOrWhiteSpace(Title) ? ViewModel.Title : Title);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The error and success notices are independent, and both can show at once. An AlertText
        /// stops rendering before ChildContent. For example, with ErrorText and AlertText set, the
        /// card shows the error and the retry alert, and the caller's content is hidden until
        /// AlertText is cleared.
        /// </summary>
        private void RenderCardContent(RenderTreeBuilder builder) {
            if (!string.IsNullOrWhiteSpace(ViewModel.ErrorText)) {
                builder.OpenComponent<ErrorNotification>(300);
                builder.AddAttribute(301, "Message", ViewModel.ErrorText);
                builder.CloseComponent();
            }

            if (!string.IsNullOrWhiteSpace(ViewModel.SuccessText)) {
                builder.OpenComponent<SuccessNotification>(302);
                builder.AddAttribute(303, "Message", ViewModel.SuccessText);
                builder.CloseComponent();
            }

            if (!string.IsNullOrWhiteSpace(ViewModel.AlertText)) {
                builder.OpenComponent<AlertRetryNotification>(304);
                builder.AddAttribute(305, "Message", ViewModel.AlertText);
                // The alert's retry action comes from the ViewModel, not from this component's
                // parameters.
                builder.AddAttribute(306, "Retry", ViewModel.RetryFunction);
                builder.CloseComponent();
                return;
            }

            builder.AddContent(307, ChildContent);
        }

        /// <summary>
        /// Sequence numbers 20 to 56 are used inside this form. Of the layout flags, only this
        /// layout reads HideBackBtn, FullWidthBtns, NextBtnText and LeftBtnFunction. The header
        /// selector parameters are not passed to the card here.
        /// </summary>
        private void RenderUpdateForm(RenderTreeBuilder builder) {
            builder.OpenComponent<EditForm>(20);
            builder.AddAttribute(21, "Model", _model);
            // Submitting the form, which the primary button triggers through IsSubmit, invokes
            // UpdateFunction via OnValidSubmit. The callback is bound to this component.
            builder.AddAttribute(22, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateFunction));
            // The form's EditContext is accepted but not used; the whole grid is drawn inside the
            // form so the submit button sits within it.
            builder.AddAttribute(23, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => {
                formBuilder.OpenElement(24, "div");
                formBuilder.AddAttribute(25, "class", "page__grid");
                formBuilder.AddAttribute(26, ScopeId);

                RenderTitle(formBuilder);

                formBuilder.AddMarkupContent(27, "\n");

                formBuilder.OpenComponent<BaseContentCard>(28);
                // Unlike RenderPage, this layout ignores SubtitleDisabled.
                formBuilder.AddAttribute(29, "Title", string.IsNullOrWhiteSpace(Subtitle) ? ViewModel.Subtitle : Subtitle);
                formBuilder.AddAttribute(30, "AddContainerGap", AddContainerGap);
                formBuilder.AddAttribute(31, "AddTopMargin", AddTopMargin);
                formBuilder.AddAttribute(32, "AddBottomMargin", AddBottomMargin);
                formBuilder.AddAttribute(33, "IsBusy", ViewModel.IsBusy);
                formBuilder.AddAttribute(34, "ContentPaddingDisabled", ContentPaddingDisabled);
                formBuilder.AddAttribute(35, "IsBusyTitle", ViewModel.IsBusyTitle);
                formBuilder.AddAttribute(36, "IsBusyDescription", ViewModel.IsBusyDescription);
                formBuilder.AddAttribute(37, "ChildContent", (RenderFragment)RenderCardContent);
                formBuilder.CloseComponent();

                formBuilder.AddMarkupContent(38, "\n");

                formBuilder.OpenElement(39, "div");
                formBuilder.AddAttribute(40, "class", "page__buttons flow-buttons-layout");
                formBuilder.AddAttribute(41, ScopeId);

                formBuilder.OpenComponent<Button>(42);
                // Only a null NextBtnText falls back to the Update text. An empty string would
                // give an empty button label.
                formBuilder.AddAttribute(43, "Title", NextBtnText ?? Resources.Update);
                formBuilder.AddAttribute(44, "Style", ButtonStyle.Primary);
                formBuilder.AddAttribute(45, "IsSubmit", true);
                // FullWidthBtns set to true makes each button in this row take full width.
                formBuilder.AddAttribute(46, "WidthAuto", !FullWidthBtns);
                formBuilder.CloseComponent();

                if (!HideBackBtn) {
                    // In form mode the back button shows by default with the Cancel text. In page
                    // mode it shows only when BackButtonText is set.
                    string backText = !string.IsNullOrWhiteSpace(ViewModel.BackButtonText) ? ViewModel.BackButtonText : Resources.Cancel;
                    formBuilder.OpenComponent<Button>(47);
                    formBuilder.AddAttribute(48, "Title", backText);
                    formBuilder.AddAttribute(49, "Style", ButtonStyle.Secondary);
                    formBuilder.AddAttribute(50, "Function", (Func<Task>)BackClicked);
                    formBuilder.AddAttribute(51, "WidthAuto", !FullWidthBtns);
                    formBuilder.CloseComponent();
                }

                // The extra button appears only when a LeftBtnFunction is given, even if
                // LeftBtnText is set. It is routed through LeftBtnClicked.
                if (LeftBtnFunction != null) {
                    formBuilder.OpenComponent<Button>(52);
                    formBuilder.AddAttribute(53, "Title", LeftBtnText);
                    formBuilder.AddAttribute(54, "Style", ButtonStyle.Primary);
                    formBuilder.AddAttribute(55, "Function", (Func<Task>)LeftBtnClicked);
                    formBuilder.AddAttribute(56, "WidthAuto", !FullWidthBtns);
                    formBuilder.CloseComponent();
                }

                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers 60 to 89 serve the plain page. Only this layout forwards the header
        /// selector and honors UseIsBusyForButtons.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder) {
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "page__grid");
            builder.AddAttribute(62, ScopeId);

            RenderTitle(builder);

            // The subtitle is first resolved from the parameter, falling back to the ViewModel.
            // SubtitleDisabled then overrides whichever value was found with an empty title.
            string subtitle = string.IsNullOrWhiteSpace(Subtitle) ? ViewModel.Subtitle : Subtitle;
            if (SubtitleDisabled) {
                subtitle = "";
            }

            builder.OpenComponent<BaseContentCard>(63);
            builder.AddAttribute(64, "Title", subtitle);
            builder.AddAttribute(65, "IsBusy", ViewModel.IsBusy);
            builder.AddAttribute(66, "IsBusyTitle", ViewModel.IsBusyTitle);
            builder.AddAttribute(67, "IsBusyDescription", ViewModel.IsBusyDescription);
            builder.AddAttribute(68, "AddContainerGap", AddContainerGap);
            builder.AddAttribute(69, "AddTopMargin", AddTopMargin);
            builder.AddAttribute(70, "AddBottomMargin", AddBottomMargin);
            builder.AddAttribute(71, "ContentPaddingDisabled", ContentPaddingDisabled);
            builder.AddAttribute(72, "HeaderSelectorItems", HeaderSelectorItems);
            builder.AddAttribute(73, "SelectedHeaderItem", SelectedHeaderItem);
            // The parent's callback is rewrapped with this component as receiver before being
            // handed to the card.
            builder.AddAttribute(74, "OnHeaderSelected", EventCallback.Factory.Create<int>(this, OnHeaderSelected));
            builder.AddAttribute(75, "ChildContent", (RenderFragment)RenderCardContent);
            builder.CloseComponent();

            builder.AddMarkupContent(76, "\n");

            builder.OpenElement(77, "div");
            // The flow layout class is added only when a right button exists. With just a back
            // button the row keeps only the page__buttons class.
            builder.AddAttribute(78, "class", "page__buttons " + (!string.IsNullOrWhiteSpace(RightBtnText) ? "flow-buttons-layout" : ""));
            builder.AddAttribute(79, ScopeId);

            // When UseIsBusyForButtons is set, the whole button row is left empty while the
            // ViewModel is busy. The container div is still rendered either way.
            if (!UseIsBusyForButtons || !ViewModel.IsBusy) {
                // There is no Cancel fallback here, so a blank BackButtonText means no back
                // button.
                if (!string.IsNullOrWhiteSpace(ViewModel.BackButtonText)) {
                    builder.OpenComponent<Button>(80);
                    builder.AddAttribute(81, "Title", ViewModel.BackButtonText);
                    builder.AddAttribute(82, "Style", ButtonStyle.Secondary);
                    builder.AddAttribute(83, "Function", (Func<Task>)BackClicked);
                    builder.AddAttribute(84, "WidthAuto", true);
                    builder.CloseComponent();
                }

                if (!string.IsNullOrWhiteSpace(RightBtnText)) {
                    builder.OpenComponent<Button>(85);
                    builder.AddAttribute(86, "Title", RightBtnText);
                    builder.AddAttribute(87, "Style", ButtonStyle.Secondary);
                    // The right button receives RightBtnFunction directly, unlike the left button,
                    // which goes through a wrapper.
                    builder.AddAttribute(88, "Function", RightBtnFunction);
                    builder.AddAttribute(89, "WidthAuto", true);
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The null check lets this be passed as a button action without the caller first testing
        /// LeftBtnFunction.
        /// </summary>
        private async Task LeftBtnClicked() {
            if (LeftBtnFunction != null) {
                await LeftBtnFunction();
            }
        }

        /// <summary>
        /// Awaits RightBtnFunction only when one is set. Otherwise it finishes at once without
        /// doing anything.
        /// </summary>
        private async Task RightBtnClicked() {
            if (RightBtnFunction != null) {
                await RightBtnFunction();
            }
        }

        /// <summary>
        /// Navigation back is done by calling a script function named goBack in the browser through
        /// JS interop. This depends on that function being defined on the page.
        /// </summary>
        private async Task BackClicked() {
            await JS.InvokeVoidAsync("goBack");
        }

        [Inject]
        private IJSRuntime JS { get; set; }
    }
}
