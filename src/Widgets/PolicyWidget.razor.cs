/*
 * Renders the policy card on the dashboard inside BaseWidget. It lists product, policy holder,
 * dates, premium, last payment and membership class as label and value rows. The footer links to
 * the product description URL and shows only when that URL is present. While the view model is
 * busy, each row's value is replaced by a loading placeholder. Some rows are left out when their
 * data is missing.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Widgets
{
    public class PolicyWidget : WidgetViewModelComponent<PolicyWidgetViewModel>
    {
        private const string ScopeId = "b-rqply99uov";
        private const string DividedRowClass = "item-container  div-bottom-divider-line";
        private const string DateFormat = "dd MMM yyyy";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseWidget>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            // A null, empty or whitespace URI hides the footer, so the button never opens a blank
            // link.
            builder.AddAttribute(2, "HideFooter", string.IsNullOrWhiteSpace(ViewModel?.ProductDescriptionUri));
            builder.AddAttribute(3, "ViewBtnText", Resources.ViewProductDescription);
            builder.AddAttribute(4, "HideSearchBtn", true);
            builder.AddAttribute(5, "Url", ViewModel?.ProductDescriptionUri);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderPolicyDetails);
            builder.CloseComponent();
        }

        private void RenderPolicyDetails(RenderTreeBuilder builder)
        {
            // Row bases are spaced at least 14 apart because each AddDetailRow call uses sequence
            // to sequence + 13.
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "policy-widget__container");
            builder.AddAttribute(9, ScopeId);

            AddDetailRow(builder, 10, DividedRowClass, Resources.ProductName,
                ViewModel.Plan?.ProductRate?.Product?.Name);

            AddDetailRow(builder, 25, DividedRowClass, Resources.PolicyHolder,
                ViewModel.Membership?.PolicyHolder?.FullName);

            // The Joined row depends only on the flag; a missing join date gives a null value, so
            // the cell is empty.
            if (ViewModel.ShowMembershipJoined)
            {
                AddDetailRow(builder, 39, DividedRowClass, Resources.Joined,
                    FormatDate(ViewModel.Plan?.DateJoined));
            }

            // Unlike Joined, the Paid to row is left out entirely when there is no paid-to date.
            if (ViewModel.Plan?.DatePaidTo != null)
            {
                AddDetailRow(builder, 53, DividedRowClass, Resources.PaidTo,
                    FormatDate(ViewModel.Plan.DatePaidTo));
            }

            AddDetailRow(builder, 67, DividedRowClass, Resources.Premium,
                ViewModel.Plan?.ContributionText);

            // While busy, the row is kept so its placeholder shows; the value passed is null then,
            // but AddDetailCell shows the placeholder instead of the text anyway.
            var hasValidLastPayment = ViewModel.Plan?.LastPayment is not null && ViewModel.Plan.LastPayment.IsValid();
            if (ViewModel.IsBusy || hasValidLastPayment)
            {
                AddDetailRow(builder, 81, DividedRowClass, Resources.LastPayment,
                    hasValidLastPayment ? ViewModel.Plan.LastPayment.ToString() : null);
            }

            AddDetailRow(builder, 95, "item-container", Resources.MembershipClass,
                ViewModel.Plan?.ProductRate?.MembershipClass?.Description);

            builder.CloseElement();
        }

        /// <summary>
        /// Both cells use the same busy check, so a row shows either two placeholders or a label
        /// and a value.
        /// </summary>
        private void AddDetailRow(RenderTreeBuilder builder, int sequence, string containerClass, string label, string value)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", containerClass);
            builder.AddAttribute(sequence + 2, ScopeId);
            AddDetailCell(builder, sequence + 3, "font-caption-1 staticLabel", "policy-top", label);
            builder.AddMarkupContent(sequence + 8, "\n");
            AddDetailCell(builder, sequence + 9, "  dynamicLabel font-body-medium", "policy-bottom", value);
            builder.CloseElement();
        }

        private void AddDetailCell(RenderTreeBuilder builder, int sequence, string cssClass, string placeholderClass, string text)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.AddAttribute(sequence + 2, ScopeId);
            if (ViewModel.IsBusy)
            {
                // Raw markup skips the builder's attribute calls, so the scope attribute is
                // written inline for the placeholder's scoped style to match.
                builder.AddMarkupContent(sequence + 3, $"<div class=\"loading-color-animation {placeholderClass}\" {ScopeId}></div>");
            }
            else
            {
                // Separate sequence numbers for the two branches let the diff treat the
                // placeholder and the text as different frames.
                builder.AddContent(sequence + 4, text);
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Null stays null; otherwise it gives day, abbreviated month and four-digit year,
        /// formatted in the current culture.
        /// </summary>
        private static string FormatDate(DateTime? date) => date?.ToString(DateFormat);
    }
}
