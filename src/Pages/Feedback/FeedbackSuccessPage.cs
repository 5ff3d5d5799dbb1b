/*
 * Shows a confirmation once feedback is sent: a BaseContentPage with its subtitle turned off wraps
 * a BaseDialog whose main text is the YourFeedbackHasBeenSubmitted resource. The
 * FeedbackSuccessViewModel is only passed through to the content page.
 */
using Microsoft.AspNetCore.Components;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Feedback
{
    /// <summary>
    /// Maps "/feedback/success" to this page inside MenuLayout; the page defines no handlers or
    /// commands of its own.
    /// </summary>
    [Route("/feedback/success")]
    [Layout(typeof(MenuLayout))]
    public class FeedbackSuccessPage : ViewModelComponent<FeedbackSuccessViewModel>
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            __builder.AddAttribute(2, "SubtitleDisabled", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The dialog gets only MainText; every other dialog setting keeps the BaseDialog
                // component's defaults.
                __builder2.OpenComponent<MobileHealthFund.Web.Components.BaseDialog>(4);
                __builder2.AddAttribute(5, "MainText", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.YourFeedbackHasBeenSubmitted));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
