/*
 * Shows one piece of explanatory text about the member's cover as a dialog. The caller passes the
 * text, for example the cover's hospital information, as the navigation parameter, and Prepare
 * turns that parameter into both the content and the title.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>A dialog explaining part of the member's cover, given the text to show.</summary>
    public class CoverInfoViewModel : BaseViewModel<TextContent>
    {
        private TextContent _infoTextContent;

        public CoverInfoViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public TextContent InfoTextContent { get => _infoTextContent; set => SetProperty(ref _infoTextContent, value); }

        public override void Prepare(TextContent parameter)
        {
            InfoTextContent = parameter;
            // A null parameter leaves both the content and the title null instead of throwing,
            // since the caller may pass text from a cover that has not loaded.
            Title = parameter?.Title;
        }
    }
}
