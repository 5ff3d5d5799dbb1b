/*
 * Shows a completion dialog whose body text comes from the view model and whose single button
 * leads back through browser history. The button's command is built in this class and calls a
 * JavaScript function through the injected IJSRuntime, so the host page's scripts must define that
 * function.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MvvmCross.Commands;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant;

[Route("/dependant/StudentDeclarationSuccess")]
public class StudentDeclarationSuccessPage : ViewModelComponent<StudentDeclarationSuccessViewModel>
{
    [Inject] private IJSRuntime JS { get; set; }

    /// <summary>
    /// Each read of this property constructs a new command wrapping WebHistoryBack, so the dialog
    /// receives the instance created during that render.
    /// </summary>
    public IMvxAsyncCommand BackToPeopleCoveredCommandWeb
    {
        get
        {
            return new MvxAsyncCommand(() => WebHistoryBack());
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BaseContentPage>(0);
        builder.AddAttribute(1, "ViewModel", ViewModel);
        builder.AddAttribute(2, "SubtitleDisabled", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<BaseDialog>(4);
            content.AddAttribute(5, "MainText", Resources.AllDone);
            content.AddAttribute(6, "Subtext", ViewModel.BodyLabel);
            content.AddAttribute(7, "Buttontext", Resources.BackToPeopleCovered);
            content.AddAttribute(8, "Command", BackToPeopleCoveredCommandWeb);
            content.AddAttribute(9, "ArrowIconOnLeft", false);
            content.AddAttribute(10, "Failed", false);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private async Task WebHistoryBack()
    {
        // Passes -4 to the script function goBackMany. IJSRuntime raises a JSException if that
        // function cannot be found.
        await JS.InvokeVoidAsync("goBackMany", -4);
    }
}
