/*
 * Shows the confirmation screen after a password change. A BaseContentPage with its subtitle
 * disabled wraps a BaseDialog whose main text is a fixed resource, whose subtext is the view
 * model's SuccessMessage and whose single button is the view model's SignInCommand. The page adds
 * no logic of its own.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.ChangePassword;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;
using MobileHealthFund.Web.Shared;
using MvvmCross;

namespace MobileHealthFund.Web.Pages.ChangePassword
{
    [Route("/changepassword/success")]
    [Layout(typeof(RegisterHeaderLayout))]

    public class CurrentPasswordSuccessPage : ViewModelComponent<ChangePasswordSuccessViewModel>
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<BaseDialog>(4);
                content.AddAttribute(5, "MainText", Resources.YourPasswordHasBeenChanged);
                content.AddAttribute(6, "Subtext", ViewModel!.SuccessMessage);
                content.AddAttribute(7, "Buttontext", Resources.SignIn);
                // The command is passed to BaseDialog without being run; the dialog decides when
                // to execute it.
                content.AddAttribute(8, "Command", ViewModel!.SignInCommand);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

    }
}
