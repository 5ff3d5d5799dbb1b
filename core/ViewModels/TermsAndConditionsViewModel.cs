/*
 * Shows the fund's terms and conditions from fixed resource text. The constructor builds the
 * Content block once, with the same title for the page and the block, and no service is called
 * here.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>The fund's terms and conditions, shown as a dialog.</summary>
    [AllowAnonymousAccess]
    public class TermsAndConditionsViewModel : BaseViewModel
    {
        private TextContent _content;

        public TermsAndConditionsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.TermsAndConditions;
            Content = new TextContent { Title = Resources.TermsAndConditions, Text = Resources.TermsAndConditionsText };
        }

        public TextContent Content { get => _content; set => SetProperty(ref _content, value); }
    }
}
