/*
 * Shows the fund's terms and conditions as a fixed menu page. The page title and the content block
 * both come from the app's resources, and this class loads nothing.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>The fund's terms and conditions as a page of the menu.</summary>
    public class TermsAndConditionsAltViewModel : BaseViewModel
    {
        public TermsAndConditionsAltViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.TermsAndConditions;
        }

        public TextContent Content { get; } = new TextContent { Title = Resources.TermsAndConditions, Text = Resources.TermsAndConditionsText };
    }
}
