/*
 * Renders the inbox card on the dashboard inside BaseWidget. The button runs a command supplied by
 * the parent. The body is one scoped div holding one of three things: loading placeholders, an
 * empty-state image and message, or up to three message cells. Opening a message goes through
 * ViewMessage to the view model's command.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MvvmCross.Commands;

namespace MobileHealthFund.Web.Widgets
{
    public class InboxWidget : WidgetViewModelComponent<InboxWidgetViewModel>
    {
        private const string ScopeId = "b-unlbczkvan";
        private const int PreviewCount = 3;

        /// <summary>
        /// Set by the parent component and passed unchanged to BaseWidget, so this widget does not
        /// decide what the button does.
        /// </summary>
        [ParameterAttribute]
        public IMvxAsyncCommand Command { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseWidget>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ViewBtnText", Resources.ViewInbox);
            builder.AddAttribute(3, "Command", Command);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderMessages);
            builder.CloseComponent();
        }

        private void RenderMessages(RenderTreeBuilder builder)
        {
            // This wrapper opens before the branches and closes at the end, so every branch
            // renders inside it.
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, ScopeId);

            var count = ViewModel.Messages.Count();
            // Placeholders appear only when loading with no messages yet; when loading with
            // messages already present, the last branch shows them.
            if (ViewModel.IsBusy && count == 0)
            {
                for (var i = 0; i < PreviewCount; i++)
                {
                    OpenScopedDiv(builder, 7, "inbox-widget-tr");
                    builder.OpenComponent<InboxCell>(10);
                    builder.AddAttribute(11, "IsBusy", true);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            else if (!ViewModel.IsBusy && ViewModel.IsEmpty)
            {
                // Uses numbers 12 to 28: the outer empty div, then the image div and icon, then
                // the message div, with the outer div closed last.
                OpenScopedDiv(builder, 12, "empty");
                OpenScopedDiv(builder, 15, "img-div");
                builder.OpenComponent<SvgImage>(18);
                builder.AddAttribute(19, "Id", "content_inbox");
                builder.AddAttribute(20, "Width", (int?)80);
                builder.AddAttribute(21, "Height", (int?)80);
                builder.AddAttribute(22, "ClassName", "horizontal-center");
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(24, "\n");
                OpenScopedDiv(builder, 25, "font-body empty-color preline");
                builder.AddContent(28, Resources.InboxMessagesEmpty);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Shows at most PreviewCount messages; with two messages, two cells render.
                for (var i = 0; i < count && i < PreviewCount; i++)
                {
                    OpenScopedDiv(builder, 29, "inbox-widget-tr");
                    builder.OpenComponent<InboxCell>(32);
                    builder.AddAttribute(33, "Message", ViewModel.Messages[i]);
                    // The cell gets a delegate rather than the command, so null messages are
                    // dropped in ViewMessage before the command runs.
                    builder.AddAttribute(34, "ViewMessageFunction", (Func<InboxMessage, Task>)ViewMessage);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Opens a div that the caller must close, using three consecutive sequence numbers.
        /// </summary>
        private static void OpenScopedDiv(RenderTreeBuilder builder, int sequence, string cssClass)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.AddAttribute(sequence + 2, ScopeId);
        }

        private async Task ViewMessage(InboxMessage message)
        {
            if (message is not null)
            {
                await ViewModel.ViewMessageCommand.ExecuteAsync(message);
            }
        }
    }
}
