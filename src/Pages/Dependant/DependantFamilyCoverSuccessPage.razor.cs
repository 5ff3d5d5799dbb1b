/*
 * Renders the success screen after family cover is kept: a BaseDialog inside BaseContentPage with
 * a fixed heading and the view model's body label. Its single button calls the goBackMany script
 * function with an offset of -6.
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
    [Route("/dependant/FamilyCoverSuccess")]
    public class DependantFamilyCoverSuccessPage : ViewModelComponent<DependantFamilyCoverSuccessViewModel>
    {
        [Inject]
        private IJSRuntime JS { set; get; }

        /// <summary>
        /// A new command is built on each read, so every render hands BaseDialog a fresh instance
        /// wrapping WebHistoryBack.
        /// </summary>
        public IMvxAsyncCommand BackToPeopleCoveredCommandWeb => new MvxAsyncCommand(WebHistoryBack);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            builder.AddAttribute(3, "ChildContent", new RenderFragment(BuildContent));
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseDialog>(4);
            // The heading is a fixed resource string, not a view model property.
            builder.AddAttribute(5, "MainText", Resources.WellBeInTouch);
            builder.AddAttribute(6, "Subtext", ViewModel.BodyLabel);
            builder.AddAttribute(7, "Buttontext", Resources.BackToPeopleCovered);
            builder.AddAttribute(8, "Command", BackToPeopleCoveredCommandWeb);
            builder.AddAttribute(9, "ArrowIconOnLeft", false);
            builder.AddAttribute(10, "Failed", false);
            builder.CloseComponent();
        }

        private async Task WebHistoryBack()
        {
            // Unlike the end-cover page, the offset here does not depend on the route taken; it is
            // always -6.
            await JS.InvokeVoidAsync("goBackMany", -6);
        }
    }
}
