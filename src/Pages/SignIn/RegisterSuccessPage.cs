/*
 * Shows the confirmation after registration at /registersuccess: a BaseDialog inside a
 * BaseContentPage with content padding turned off. The main text, subtext and button label come
 * from fixed resources, so nothing on screen depends on view model data apart from the command.
 */
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn
{
    [Layout(typeof(RegisterHeaderLayout))]
    [Route("/registersuccess")]
    public class RegisterSuccessPage : ViewModelComponent<RegisterSuccessViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            __builder.AddAttribute(2, "ContentPaddingDisabled", true);
            __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<BaseDialog>(4);
                __builder2.AddAttribute(5, "MainText", Fusion.MobileHealthFund.Core.Resources.RegistrationSuccessful);
                __builder2.AddAttribute(6, "Subtext", Fusion.MobileHealthFund.Core.Resources.PleaseAllowUpTo2MinutesBeforeSigningIn);
                __builder2.AddAttribute(7, "Buttontext", Fusion.MobileHealthFund.Core.Resources.SignIn);
                // Pressing the dialog button runs the view model's SignInCommand. This page adds
                // no handling of its own, so what happens after the press is decided entirely by
                // the view model.
                __builder2.AddAttribute(8, "Command", ViewModel.SignInCommand);
                __builder2.AddAttribute(9, "ArrowIconOnLeft", false);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
