/*
 * Renders the claims card on the dashboard inside BaseWidget. The card's button label and its
 * command come from the same view model state. The body shows one of four things: loading
 * placeholders, a private-member message, an empty state with or without help, or up to three
 * claim cells. Every div gets the scope attribute so the widget's scoped CSS matches it. Sequence
 * numbers are fixed per call site so Blazor's diff can match frames between renders. Each helper
 * takes a base number and adds fixed offsets, and the bases are spaced so that no two branches
 * overlap.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MvvmCross.Commands;

namespace MobileHealthFund.Web.Widgets
{
    public class ClaimsWidget : WidgetViewModelComponent<ClaimsWidgetViewModel>
    {
        /// <summary>
        /// Added as a valueless attribute on each div opened here; it must match the scoped
        /// stylesheet's attribute.
        /// </summary>
        private const string ScopeId = "b-q80j7y03ib";
        private const int PreviewCount = 3;

        /// <summary>
        /// A new command is built on every read, so each render hands BaseWidget a fresh instance
        /// bound to View.
        /// </summary>
        private IMvxAsyncCommand ViewCommand => new MvxAsyncCommand(View);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Same test as View, so the button label always matches the command it runs; a null
            // SelectedPerson is treated as not private.
            var canStartClaiming = !ViewModel.IsBusy && ViewModel.IsEmpty && !(ViewModel.SelectedPerson?.IsPrivate ?? false);
            // For example, when not busy, empty and HelpVisible is true, the label is
            // FindOutHowToClaim; whenever busy, it is ViewClaims.
            var buttonText = canStartClaiming
                ? (ViewModel.HelpVisible ? Resources.FindOutHowToClaim : Resources.StartClaiming)
                : Resources.ViewClaims;

            builder.OpenComponent<BaseWidget>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ViewBtnText", buttonText);
            builder.AddAttribute(3, "Command", ViewCommand);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderClaims);
            builder.CloseComponent();
        }

        private void RenderClaims(RenderTreeBuilder builder)
        {
            // While loading, three placeholder cells are drawn whether or not claims are already
            // present; each loop pass reuses the same sequence numbers.
            if (ViewModel.IsBusy)
            {
                for (var i = 0; i < PreviewCount; i++)
                {
                    OpenScopedDiv(builder, 5, "claim-widget-tr");
                    builder.OpenComponent<ClaimCell>(8);
                    builder.AddAttribute(9, "IsBusy", true);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                return;
            }

            // As in the button logic, a null SelectedPerson is treated as not private here.
            if (ViewModel.SelectedPerson?.IsPrivate ?? false)
            {
                // OpenEmptyState uses numbers 10 to 22, and the Markdown label takes 23 and 24;
                // the CloseElement after it closes the outer empty div that the helper left open.
                OpenEmptyState(builder, 10, "content_header_private");
                builder.OpenComponent<MarkdownLabel>(23);
                builder.AddAttribute(24, "Markdown", Resources.ClaimsPrivateMessage);
                builder.CloseComponent();
                builder.CloseElement();
                return;
            }

            if (ViewModel.IsEmpty)
            {
                if (ViewModel.HelpVisible)
                {
                    // This branch uses 25 to 41 and the next uses 42 to 58, so the two empty
                    // states never share a sequence number.
                    OpenEmptyState(builder, 25, "content_how_to_claim");
                    AddEmptyMessage(builder, 38, Resources.YouDoNotHaveAnyClaimHistory);
                    builder.CloseElement();
                    return;
                }

                OpenEmptyState(builder, 42, "content_claims");
                AddEmptyMessage(builder, 55, Resources.YouDoNotHaveAnyClaimHistoryNoHelpPageDashboard);
                builder.CloseElement();
                return;
            }

            // At most PreviewCount claims are shown: with five claims only indexes 0 to 2 render,
            // and with one claim a single cell renders.
            var count = ViewModel.Claims.Count();
            for (var i = 0; i < count && i < PreviewCount; i++)
            {
                OpenScopedDiv(builder, 59, "claim-widget-tr");
                builder.OpenComponent<ClaimCell>(62);
                builder.AddAttribute(63, "Claim", ViewModel.Claims[i]);
                builder.AddAttribute(64, "ViewClaimCommand", ViewModel.ViewClaimCommand);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Opens a div and leaves it open, so the caller must call CloseElement; it uses sequence,
        /// sequence + 1 and sequence + 2.
        /// </summary>
        private static void OpenScopedDiv(RenderTreeBuilder builder, int sequence, string cssClass)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.AddAttribute(sequence + 2, ScopeId);
        }

        /// <summary>
        /// Uses numbers from sequence to sequence + 12. It closes the image div but leaves the
        /// outer empty div open, so the caller can add its message and then close it.
        /// </summary>
        private static void OpenEmptyState(RenderTreeBuilder builder, int sequence, string imageId)
        {
            OpenScopedDiv(builder, sequence, "empty");
            OpenScopedDiv(builder, sequence + 3, "img-div");
            builder.OpenComponent<SvgImage>(sequence + 6);
            builder.AddAttribute(sequence + 7, "Id", imageId);
            builder.AddAttribute(sequence + 8, "Width", (int?)80);
            builder.AddAttribute(sequence + 9, "Height", (int?)80);
            builder.AddAttribute(sequence + 10, "ClassName", "horizontal-center");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 12, "\n");
        }

        /// <summary>
        /// Uses sequence to sequence + 3 and closes its own div.
        /// </summary>
        private static void AddEmptyMessage(RenderTreeBuilder builder, int sequence, string message)
        {
            OpenScopedDiv(builder, sequence, "font-body empty-color");
            builder.AddContent(sequence + 3, message);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses the same test as the button label, so the action matches the text; while busy it
        /// runs nothing.
        /// </summary>
        private async Task View()
        {
            if (!ViewModel.IsBusy && ViewModel.IsEmpty && !(ViewModel.SelectedPerson?.IsPrivate ?? false))
            {
                if (ViewModel.HelpVisible)
                {
                    await ViewModel.OpenClaimsHelpCommand.ExecuteAsync(null);
                }
                else
                {
                    await ViewModel.OpenAddClaimCommand.ExecuteAsync(null);
                }
            }
            else if (!ViewModel.IsBusy)
            {
                await ViewModel.OpenClaimsCommand.ExecuteAsync(null);
            }
        }
    }
}
