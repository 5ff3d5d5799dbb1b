/*
 * Shows the cover information dialog as a BaseModalPage whose body is the view model's
 * InfoTextContent text, cast to MarkupString so it is inserted as HTML markup rather than as
 * encoded text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;
using FusionCore = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Membership
{
    public class CoverInfoPage : ViewModelDialogComponent<FusionCore.ViewModels.Membership.CoverInfoViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseModalPage>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(2, (MarkupString)ViewModel.InfoTextContent?.Text);
            }));
            builder.CloseComponent();
        }
    }
}
