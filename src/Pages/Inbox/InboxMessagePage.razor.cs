/*
 * Renders an inbox message page as a Blazor component at /inbox/message inside MenuLayout. It
 * shows the primary attachment's name as a title, a PDF iframe or an alert with an optional retry
 * button, a download button and a back button. If the message has extra attachments, that content
 * is wrapped in BaseSearchPage and a collapsible list of the attachments is passed alongside it.
 * After the first render the page gives the view model a callback; when a download succeeds, that
 * callback sends pdfContentWeb to the JavaScript function loadIframe. Download clicks run the view
 * model's DownloadAttachmentCommand and then save any downloaded content through the JavaScript
 * function saveAsFile.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.Inbox
{
	[Layout(typeof(MenuLayout))]
	[Route("/inbox/message")]
	public class InboxMessagePage : ViewModelComponent<InboxMessageViewModel>
	{
		/// <summary>
		/// Written as a valueless attribute on the rendered elements so that Blazor's isolated CSS
		/// selectors, which match on this attribute, style them.
		/// </summary>
		private const string CssScope = "b-hi4cau5vek";

		[Inject] private IJSRuntime JS { get; set; }

		/// <summary>
		/// Starts true, so the attachment list first renders with the hide-bottom class and a down
		/// arrow; each header click flips it.
		/// </summary>
		private bool IsCollapsed = true;

		/// <summary>
		/// A fresh GUID per page instance, used to build the section's aria-labelledby value as
		/// "title_" followed by the GUID.
		/// </summary>
		public string UniqueId = Guid.NewGuid().ToString();

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Until the view model has a primary attachment, the render tree stays empty, with no
			// title, iframe or buttons.
			if (ViewModel?.PrimaryAttachement == null)
			{
				return;
			}

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "page__grid page__grid--wide inbox__container");
			builder.AddAttribute(2, CssScope);

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "page__title-container inbox__title-container");
			builder.AddAttribute(5, CssScope);
			builder.OpenElement(6, "h1");
			builder.AddAttribute(7, "class", "page__title font-page-title");
			builder.AddAttribute(8, CssScope);
			builder.AddContent(9, ViewModel.PrimaryAttachement.Name);
			builder.CloseElement();
			builder.CloseElement();

			// Created once per render and shared by both branches below, so the content renders
			// the same icon with or without the wrapper.
			SvgImg downloadIcon = AssetHelper.GetSvgImg("display_download", null, null, 24, 24);

			if (ViewModel.Attachments.Count() == 0)
			{
				RenderContent(builder, downloadIcon);
			}
			else
			{
				BaseViewModel baseViewModel = ViewModel;
				// ChildContent is a lambda so the shared download icon reaches RenderContent,
				// while SearchContent supplies the collapsible attachment list.
				builder.OpenComponent<BaseSearchPage>(10);
				builder.AddAttribute(11, "ViewModel", baseViewModel);
				builder.AddAttribute(12, "CollapsePadding", true);
				builder.AddAttribute(13, "ChildContent", (RenderFragment)(childBuilder => RenderContent(childBuilder, downloadIcon)));
				builder.AddAttribute(14, "SearchContent", (RenderFragment)RenderAttachments);
				builder.CloseComponent();
			}

			builder.CloseElement();
		}

		private void RenderContent(RenderTreeBuilder builder, SvgImg downloadIcon)
		{
			BaseViewModel baseViewModel = ViewModel;

			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "id", "content");
			builder.AddAttribute(2, "class", "content-card");
			builder.AddAttribute(3, "aria-labelledby", "title_" + UniqueId);
			builder.AddAttribute(4, CssScope);

			// While the view model is busy, a looping loading animation sits in the content
			// section next to the iframe or alert.
			if (baseViewModel.IsBusy)
			{
				builder.OpenElement(5, "div");
				builder.AddAttribute(6, "id", "loadingAnimationContainer");
				builder.AddAttribute(7, "class", "load-over-iframe");
				builder.AddAttribute(8, CssScope);
				builder.OpenComponent<Animation>(9);
				builder.AddAttribute(10, "AnimationName", "loading");
				builder.AddAttribute(11, "Autoplay", true);
				builder.AddAttribute(12, "Loop", true);
				builder.CloseComponent();
				builder.CloseElement();
			}

			// A non-empty alert replaces the iframe completely; the retry button appears only when
			// the view model also provides a RetryFunction.
			if (!string.IsNullOrEmpty(baseViewModel.AlertText))
			{
				builder.OpenElement(13, "div");
				builder.AddAttribute(14, "class", "error-text ");
				builder.AddAttribute(15, CssScope);
				builder.OpenElement(16, "div");
				builder.AddAttribute(17, "class", "alert-text-container");
				builder.AddAttribute(18, CssScope);
				builder.AddContent(19, baseViewModel.AlertText);
				builder.CloseElement();
				if (baseViewModel.RetryFunction != null)
				{
					builder.OpenElement(20, "div");
					builder.AddAttribute(21, "class", "retry-button-container");
					builder.AddAttribute(22, CssScope);
					IImage retryIcon = AssetHelper.GetSvgImg("button_icon_retry", null, null, 15, 15);
					builder.OpenComponent<Button>(23);
					builder.AddAttribute(24, "Title", Resources.Retry);
					builder.AddAttribute(25, "IconLeft", retryIcon);
					builder.AddAttribute(26, "Style", ButtonStyle.Pill);
					builder.AddAttribute(27, "WidthAuto", true);
					builder.AddAttribute(28, "Function", baseViewModel.RetryFunction);
					builder.CloseComponent();
					builder.CloseElement();
				}
				builder.CloseElement();
			}
			else
			{
				// Added as raw markup, so the scope attribute is written into the tag text by
				// hand; the iframe starts empty with the id display-pdf.
				builder.AddMarkupContent(29, "<iframe id=\"display-pdf\" class=\"inbox__pdf-display\" " + CssScope + "></iframe>");
			}

			builder.CloseElement();
			builder.AddMarkupContent(30, "\n");

			IImage downloadImage = downloadIcon;
			builder.OpenElement(31, "div");
			builder.AddAttribute(32, "class", "page__buttons flow-buttons-layout");
			builder.AddAttribute(33, CssScope);
			builder.OpenComponent<Button>(34);
			builder.AddAttribute(35, "Title", Resources.Download);
			builder.AddAttribute(36, "Style", ButtonStyle.Primary);
			// The download task is discarded, so the Button's Function completes at once while the
			// download for the primary attachment keeps running.
			builder.AddAttribute(37, "Function", new Func<Task>(() =>
			{
				_ = DownloadClicked(ViewModel.PrimaryAttachement);
				return Task.CompletedTask;
			}));
			builder.AddAttribute(38, "WidthAuto", true);
			builder.AddAttribute(39, "IconLeft", downloadImage);
			builder.CloseComponent();
			builder.AddMarkupContent(40, "\n");
			builder.OpenComponent<Button>(41);
			// The label depends on FromSearch, but both labels lead to the same BackClicked
			// handler.
			builder.AddAttribute(42, "Title", ViewModel.FromSearch ? Resources.BackToInboxList : Resources.BackToDashboard);
			builder.AddAttribute(43, "Style", ButtonStyle.Secondary);
			builder.AddAttribute(44, "Function", new Func<Task>(BackClicked));
			builder.AddAttribute(45, "WidthAuto", true);
			builder.CloseComponent();
			builder.CloseElement();
		}

		private void RenderAttachments(RenderTreeBuilder builder)
		{
			int attachmentCount = ViewModel.Attachments.Count();

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "inbox__attachments-container content-card");
			// With zero attachments the style becomes "display: none"; otherwise it is "display:
			// ", which leaves the default display in place.
			builder.AddAttribute(2, "style", "display: " + (attachmentCount == 0 ? "none" : "") + " ");
			builder.AddAttribute(3, CssScope);

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "inbox__attachments-header");
			// Clicking anywhere in the header, not only on the arrow button, toggles IsCollapsed,
			// which picks the arrow icon and the list's show or hide class.
			builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, collapseBtnClicked));
			builder.AddAttribute(7, CssScope);
			builder.OpenElement(8, "span");
			builder.AddAttribute(9, "class", "inbox__attachments-header-title font-title-2");
			builder.AddAttribute(10, CssScope);
			builder.AddContent(11, attachmentCount);
			builder.AddContent(12, " ");
			builder.AddContent(13, Resources.Attachments);
			builder.CloseElement();
			builder.AddMarkupContent(14, "\n");
			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", "inbox__attachments-header-arrow");
			builder.AddAttribute(17, CssScope);
			builder.OpenElement(18, "button");
			builder.AddAttribute(19, "type", "button");
			builder.AddAttribute(20, CssScope);
			builder.OpenComponent<SvgImage>(21);
			builder.AddAttribute(22, "Id", IsCollapsed ? "ui_reveal_arrow_down" : "ui_reveal_arrow_up");
			builder.AddAttribute(23, "Height", 24);
			builder.AddAttribute(24, "Width", 24);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(25, "\n");

			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", IsCollapsed ? "hide-bottom" : "show-bottom");
			builder.AddAttribute(28, CssScope);
			// Each iteration gets its own foreach variable, so every anchor's handlers download
			// the attachment that the anchor displays.
			foreach (InboxMessageAttachment attachment in ViewModel.Attachments)
			{
				builder.OpenElement(29, "div");
				builder.AddAttribute(30, "class", "download-button-container font-subheadline");
				builder.AddAttribute(31, CssScope);
				builder.OpenElement(32, "a");
				builder.AddAttribute(33, "title", Resources.Download);
				builder.AddAttribute(34, "id", "");
				builder.AddAttribute(35, "tabindex", "0");
				builder.AddAttribute(36, "class", "download-button | u-focus-keyboard--navigation");
				builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
				{
					_ = DownloadClicked(attachment);
					return Task.CompletedTask;
				}));
				// The key code is passed along so that only Enter or NumpadEnter starts a
				// download; for example Space reaches DownloadClicked and returns there.
				builder.AddAttribute(38, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs arg) =>
				{
					_ = DownloadClicked(attachment, arg.Code);
					return Task.CompletedTask;
				}));
				builder.AddAttribute(39, CssScope);

				builder.OpenElement(40, "div");
				builder.AddAttribute(41, "class", "download-document-icon-left");
				builder.AddAttribute(42, CssScope);
				builder.OpenComponent<SvgImage>(43);
				builder.AddAttribute(44, "Id", "display_document");
				builder.AddAttribute(45, "Height", 24);
				builder.AddAttribute(46, "Width", 24);
				builder.CloseComponent();
				builder.CloseElement();
				builder.AddMarkupContent(47, "\n");

				builder.OpenElement(48, "div");
				builder.AddAttribute(49, "id");
				builder.AddAttribute(50, "class", "download-button-title font-subheadline");
				builder.AddAttribute(51, CssScope);
				builder.OpenElement(52, "label");
				builder.AddAttribute(53, CssScope);
				builder.AddContent(54, attachment.Name);
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(55, "\n");

				builder.OpenElement(56, "div");
				builder.AddAttribute(57, "class", "download-document-icon-right");
				builder.AddAttribute(58, CssScope);
				builder.OpenComponent<SvgImage>(59);
				builder.AddAttribute(60, "Id", "display_download");
				builder.AddAttribute(61, "Height", 24);
				builder.AddAttribute(62, "Width", 24);
				builder.CloseComponent();
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();

			builder.CloseElement();
		}
		
		private void collapseBtnClicked()
		{
			IsCollapsed = !IsCollapsed;
		}

		/// <summary>
		/// Navigation back is left to the JavaScript function goBack; the page itself does no
		/// routing here.
		/// </summary>
		private async Task BackClicked()
		{
			await JS.InvokeVoidAsync("goBack");
		}
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
			_ = Abort;
		}
		/// <summary>
		/// The callback is set only on the first render, so it is assigned once per page instance
		/// and not on every re-render.
		/// </summary>
		protected override void OnAfterRender(bool firstRender)
		{
			base.OnAfterRender(firstRender);
			if (firstRender)
			{
				ViewModel.DownloadSuccessCallBack = CallJSToReplaceiFrame;
			}
		}

		/// <summary>
		/// The loadIframe call is not awaited, so StateHasChanged queues a re-render that shows the
		/// view model's current state while the script call may still be running.
		/// </summary>
		private void CallJSToReplaceiFrame()
		{
			JS.InvokeAsync<object>("loadIframe", ViewModel.pdfContentWeb);
			StateHasChanged();
		}

		/// <summary>
		/// A null keyCode means a mouse click and always goes ahead; a keyboard event goes ahead
		/// only for Enter or NumpadEnter.
		/// </summary>
		private async Task DownloadClicked(InboxMessageAttachment attachment, string keyCode = null)
		{
			if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter")
			{
				return;
			}

			await ViewModel.DownloadAttachmentCommand.ExecuteAsync(attachment);
			// The file is saved only when the command leaves non-blank downloaded content; an
			// attachment named "Letter" is saved as "Letter.pdf".
			if (!string.IsNullOrWhiteSpace(ViewModel.pdfContentWebDownloaded))
			{
				string name = attachment.Name + ".pdf";
				
				await JS.InvokeVoidAsync("saveAsFile", name, ViewModel.pdfContentWebDownloaded);
			}
		}
	}
}
