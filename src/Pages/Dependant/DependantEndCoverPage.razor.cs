/*
 * Renders the end-of-cover confirmation screen: a BaseDialog inside BaseContentPage that shows the
 * view model's heading and labels. Its single button runs WebHistoryBack, which calls the
 * goBackMany script function. The offset passed depends on whether the view model was reached
 * directly from the coverage page.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MvvmCross.Commands;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{
    [Route("/dependant/EndCover")]
    public class DependantEndCoverPage : ViewModelComponent<DependantEndCoverViewModel>
    {
        [Inject]
        private IJSRuntime JS { set; get; }

        /// <summary>
        /// Expression-bodied, so each read, and so each render, builds a new command wrapping
        /// WebHistoryBack.
        /// </summary>
        public IMvxAsyncCommand BackToPeopleCoveredCommandWeb => new MvxAsyncCommand(WebHistoryBack);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            // The dialog is passed as the page's child content, so it renders inside
            // BaseContentPage's layout.
            builder.AddAttribute(3, "ChildContent", new RenderFragment(BuildContent));
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseDialog>(4);
            builder.AddAttribute(5, "MainText", ViewModel.Heading);
            builder.AddAttribute(6, "Subtext", ViewModel.BodyLabel);
            builder.AddAttribute(7, "BodyText", ViewModel.SubtextLabel);
            builder.AddAttribute(8, "Buttontext", Resources.BackToPeopleCovered);
            builder.AddAttribute(9, "Command", BackToPeopleCoveredCommandWeb);
            builder.AddAttribute(10, "ArrowIconOnLeft", false);
            builder.AddAttribute(11, "Failed", false);
            builder.CloseComponent();
        }

        private async Task WebHistoryBack()
        {
            // The offset passed to goBackMany depends on the entry route: -2 when the view model
            // says it came straight from the coverage page, otherwise -5.
            if (ViewModel.DirectFromCoveragePage)
            {
                await JS.InvokeVoidAsync("goBackMany", -2);
            }
            else
            {
                await JS.InvokeVoidAsync("goBackMany", -5);
            }
        }
    }
}
