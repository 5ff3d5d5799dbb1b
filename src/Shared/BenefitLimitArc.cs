/*
 * A Blazor component that builds its markup by hand: an SVG gauge of two identical half-circle
 * paths, a grey track under a blue stroke whose drawn length follows the share used, then three
 * text rows for the limit's name, the money left and the amount used against the limit. The text
 * rows appear only once BenefitLimit is set; until then the outer div also carries the loading
 * class.
 */
using System.Globalization;
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Shared
{
    /// <summary>
    /// One benefit limit as an arc filled by the share used, with what remains of the limit. With no
    /// limit given it shows an empty, loading arc.
    /// </summary>
    public class BenefitLimitArc : ComponentBase
    {
        /// <summary>Length of the arc's path: half a circle of radius 40.</summary>
        private const double ArcLength = Math.PI * 40;

        [Parameter] public BenefitLimit BenefitLimit { get; set; }

        /// <summary>
        /// Uses the invariant culture so the text does not change with the server's culture: 1234.5
        /// gives "$1,234.50".
        /// </summary>
        private static string Money(decimal amount) => "$" + amount.ToString("#,##0.00", CultureInfo.InvariantCulture);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A missing limit counts as nothing used, so the blue arc is drawn with zero length.
            var used = BenefitLimit?.UsedFraction ?? 0;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", BenefitLimit == null ? "benefit-arc benefit-arc--loading" : "benefit-arc");

            // The dash pattern draws the blue stroke for ArcLength × used, then a gap as long as
            // the whole arc, so only the used share of the path shows: with used 0.25, about 31.42
            // of the 125.66 length is blue.
            builder.AddMarkupContent(2, string.Format(CultureInfo.InvariantCulture,
                "<svg viewBox=\"0 0 100 55\" width=\"120\" height=\"66\" aria-hidden=\"true\">" +
                "<path d=\"M10 50 A40 40 0 0 1 90 50\" fill=\"none\" stroke=\"#dde3ea\" stroke-width=\"8\"/>" +
                "<path d=\"M10 50 A40 40 0 0 1 90 50\" fill=\"none\" stroke=\"#0b5cad\" stroke-width=\"8\" stroke-dasharray=\"{0:0.##} {1:0.##}\"/></svg>",
                ArcLength * used, ArcLength));

            if (BenefitLimit != null)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "benefit-arc__name font-body-medium");
                builder.AddContent(5, BenefitLimit.Name);
                builder.CloseElement();

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "benefit-arc__remaining font-title-2");
                builder.AddContent(8, Money(BenefitLimit.RemainingAmount));
                builder.CloseElement();

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "benefit-arc__detail font-subheadline");
                // The resource string gets the used amount as its first argument and the limit as
                // its second.
                builder.AddContent(11, string.Format(Fusion.MobileHealthFund.Core.Resources.RemainingOfLimit, Money(BenefitLimit.UsedAmount), Money(BenefitLimit.LimitAmount)));
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
