/*
 * Renders the cover search route through BaseSearchPage by filling its two slots: ChildContent
 * gets a content card titled with the YourCover resource and with padding disabled, and
 * SearchContent gets a BaseSearch component with no parameters. The view model is only passed on
 * to BaseSearchPage and nothing else in this file reads it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using FusionCore = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Route("/membership/coversearch")]
    public class CoverSearchPage : ViewModelComponent<FusionCore.ViewModels.Membership.CoverSearchViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseSearchPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<BaseContentCard>(3);
                content.AddAttribute(4, "Title", FusionCore.Resources.YourCover);
                content.AddAttribute(5, "ContentPaddingDisabled", true);
                content.AddAttribute(6, "ChildContent", (RenderFragment)(card =>
                {
                    card.AddMarkupContent(7, "<div>\r\n                TODO\r\n            </div>");
                }));
                content.CloseComponent();
            }));
            // Sequence 8 follows the numbers 3 to 7 used inside the ChildContent fragments, so
            // every sequence number in this method stays distinct.
            builder.AddAttribute(8, "SearchContent", (RenderFragment)(search =>
            {
                search.OpenComponent<BaseSearch>(9);
                search.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
