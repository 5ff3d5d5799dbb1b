/*
 * Renders the benefit-limits widget inside a BaseWidget shell with its header hidden. Busy state
 * and limit data decide whether to show the limits view or one of two empty-state contents. The
 * limits view holds a title, a speciality selector for non-private members, an optional
 * disclaimer, and a row of BenefitLimitArc items. While busy, or when there is nothing to show, it
 * puts three empty arcs in place of real data. Changing the selector runs UpdateBenefitsCommand
 * with the chosen code, and the base class re-renders on view-model PropertyChanged events.
 */
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using MvvmCross.Commands;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Widgets
{
    public class BenefitsWidget : WidgetViewModelComponent<BenefitsWidgetViewModel>
    {
        [Parameter]
        public IMvxAsyncCommand? Command { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseWidget>(0);
            builder.AddAttribute(1, "ViewModel", (BaseWidgetViewModel)ViewModel);
            builder.AddAttribute(2, "HideHeader", true);
            builder.AddAttribute(3, "ViewBtnText", Resources.ViewBenefitLimits);
            builder.AddAttribute(4, "Command", Command);
            // The footer with the view button is hidden only once loading has finished and
            // EmptyLimits is true. While the widget is busy the footer stays visible.
            builder.AddAttribute(5, "HideFooter", !ViewModel.IsBusy && ViewModel.EmptyLimits);
            // The method group is cast to RenderFragment so that BaseWidget renders the body
            // through this instance's BuildWidgetContent.
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildWidgetContent);
            builder.CloseComponent();
        }

        private void BuildWidgetContent(RenderTreeBuilder builder)
        {
            // Branch order matters. Busy or non-empty limits always show the limits view.
            // Otherwise, an uncovered selected member with content set gets
            // MemberNoBenefitsContent, and failing that NoBenefitsContent is used. If neither
            // content is set, nothing is rendered inside the widget.
            if (ViewModel.IsBusy || !ViewModel.EmptyLimits)
            {
                BuildBenefitLimits(builder);
            }
            else if (ViewModel.SelectedMemberNotCovered && ViewModel.MemberNoBenefitsContent is not null)
            {
                builder.OpenComponent<EmptyBenefitsComponent>(0);
                builder.AddAttribute(1, "ViewModel", ViewModel.MemberNoBenefitsContent);
                builder.CloseComponent();
            }
            else if (ViewModel.NoBenefitsContent is not null)
            {
                // Distinct sequence numbers (0 and 2) let the diff treat the two empty-state
                // components as different components when the branch changes.
                builder.OpenComponent<EmptyBenefitsComponent>(2);
                builder.AddAttribute(3, "ViewModel", ViewModel.NoBenefitsContent);
                builder.CloseComponent();
            }
        }

        private void BuildBenefitLimits(RenderTreeBuilder builder)
        {
            bool isPrivate = ViewModel.SelectedPerson?.IsPrivate ?? false;
            // An empty BenefitLimits collection is read as "still loading", so a shimmer replaces
            // the selector and the header image while the list has no entries.
            bool limitsLoading = ViewModel.BenefitLimits.Count == 0;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "benefits-widget");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card__header benefits-widget__header");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "benefits-widget__header-title-div");
            builder.OpenElement(6, "h2");
            builder.AddAttribute(7, "class", "font-title-2 margin-auto");
            builder.AddContent(8, ViewModel.Title);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(9, "<div class=\"benefits-widget__header-placeholder\"></div>");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "benefits-widget__header-selector-div");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "benefits-widget__benefit-selector-div font-body");
            // A private member gets no selector and no selector shimmer. Only the image
            // placeholder may still appear for them.
            if (!isPrivate)
            {
                if (limitsLoading)
                    builder.AddMarkupContent(14, "<div class=\"loading1 loading-color\"></div>");
                else
                    BuildBenefitSelector(builder);
            }
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "benefits-widget__benefit-img");
            if (limitsLoading)
                builder.AddMarkupContent(17, "<div class=\"loading2 loading-color\"></div>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "card__content benefits-widget__content");

            // The disclaimer needs non-blank text on the selected speciality, a non-private
            // selected person, finished loading and at least one limit to show. If any of these
            // fails, the disclaimer is omitted.
            bool showDisclaimer = !string.IsNullOrWhiteSpace(ViewModel?.SelectedBenefitLimitSpeciality?.Disclaimer)
                && ViewModel.SelectedPerson is not null
                && !ViewModel.SelectedPerson.IsPrivate
                && !ViewModel.IsBusy
                && ViewModel.BenefitLimitsToShow.Any();

            if (showDisclaimer)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "font-subheadline-muted disclaimer");
                builder.AddContent(22, ViewModel!.SelectedBenefitLimitSpeciality!.Disclaimer);
                builder.CloseElement();
            }

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "arc-collection");

            // A private member sees the lock image and the private-limits message in place of
            // arcs, even while the view model is busy.
            if (ViewModel!.SelectedPerson?.IsPrivate ?? false)
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "empty empty-benefits");

                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "img-div");
                builder.OpenComponent<SvgImage>(29);
                builder.AddAttribute(30, "Id", "content_header_private");
                builder.AddAttribute(31, "Width", (int?)80);
                builder.AddAttribute(32, "Height", (int?)80);
                builder.AddAttribute(33, "ClassName", "horizontal-center");
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<MarkdownLabel>(34);
                builder.AddAttribute(35, "Markdown", Resources.BenefitLimitsPrivateMessage);
                builder.CloseComponent();

                builder.CloseElement();
            }
            else if (ViewModel.IsBusy || !ViewModel.BenefitLimitsToShow.Any())
            {
                // Three BenefitLimitArc components are rendered without a BenefitLimit parameter
                // to act as loading placeholders. The same three appear when loading has finished
                // but BenefitLimitsToShow is empty.
                for (int placeholder = 0; placeholder < 3; placeholder++)
                {
                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "class", "benefits-widget__item");
                    builder.OpenComponent<BenefitLimitArc>(38);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            else
            {
                foreach (BenefitLimit limit in ViewModel.BenefitLimitsToShow)
                {
                    builder.OpenElement(39, "div");
                    builder.AddAttribute(40, "class", "benefits-widget__item");
                    builder.OpenComponent<BenefitLimitArc>(41);
                    builder.AddAttribute(42, "BenefitLimit", limit);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }

            // These close, in order, the arc-collection div, the content div and the outer
            // benefits-widget div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildBenefitSelector(RenderTreeBuilder builder)
        {
            // A stored code counts only if it is non-blank and also matches a speciality in
            // BenefitLimits. For example, with codes ["A","B"], a stored "B" selects B, while a
            // stored "C" or a blank code falls back to A.
            bool hasKnownSelection = !string.IsNullOrWhiteSpace(ViewModel.SelectedBenefitCode)
                && ViewModel.BenefitLimits.Any(w => w.Code == ViewModel.SelectedBenefitCode);

            builder.OpenElement(0, "select");
            builder.AddAttribute(1, "class", "font-body benefits-widget__benefit-selector | u-focus-keyboard--button | u-focus-keyboard--focus-rect");
            builder.AddAttribute(2, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, BenefitSelected));

            for (int index = 0; index < ViewModel.BenefitLimits.Count; index++)
            {
                BenefitLimitSpeciality speciality = ViewModel.BenefitLimits[index];
                bool selectFirst = index == 0 && !hasKnownSelection;

                // When there is no known selection, the first speciality's code is written back to
                // the view model during rendering, so the stored code matches what the select
                // shows.
                if (selectFirst)
                    ViewModel.SelectedBenefitCode = speciality.Code;

                bool isSelected = selectFirst || (hasKnownSelection && speciality.Code == ViewModel.SelectedBenefitCode);

                builder.OpenElement(3, "option");
                builder.AddAttribute(4, "value", speciality.Code);
                // Only the option that matches the chosen code gets a value-less selected
                // attribute.
                if (isSelected)
                    builder.AddAttribute(5, "selected");
                builder.AddContent(6, speciality.Name);
                builder.CloseElement();
            }

            builder.CloseElement();
            // The focus-rectangle span is added as a sibling after the select element.
            builder.AddMarkupContent(7, "<span class=\"u-focus-rect\"></span>");
        }

        private void BenefitSelected(ChangeEventArgs e)
        {
            // A missing event or value is ignored. A value whose ToString returns null is passed
            // to the command as an empty string.
            if (e is null || e.Value is null)
                return;

            string selectedBenefitCode = e.Value.ToString() ?? string.Empty;

            ViewModel.UpdateBenefitsCommand.Execute(selectedBenefitCode);
        }
    }
}
