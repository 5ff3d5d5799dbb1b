/*
 * Shows the reset-password step where the user enters a new password, inside the shared flow
 * layout with its step bar visible. The Next action of BaseFlowPage runs the view model's
 * ResetPasswordCommand. The child content is a password field two-way bound to Model.NewPassword,
 * plus a terms-and-conditions line whose link runs OpenTermsCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.ResetPassword
{
    [Route("/resetpassword/submit")]
    [Layout(typeof(RegisterHeaderLayout))]
    public class ResetPasswordEnterPasswordPage : ViewModelComponent<ResetPasswordSubmitViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", ViewModel);
            __builder.AddAttribute(2, "HiddenStepBar", false);
            // The lambda defers the call, so ResetPasswordCommand runs only when the flow's Next
            // is triggered, not while rendering.
            __builder.AddAttribute(3, "NextCommand", (Func<Task>)(() => ViewModel.ResetPasswordCommand.ExecuteAsync()));
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<TextField>(5);
                __builder2.AddAttribute(6, "Label", Resources.Password);
                __builder2.AddAttribute(7, "InfoText", ViewModel.PasswordInfoText);
                __builder2.AddAttribute(8, "IsError", ViewModel.PasswordHasError);
                __builder2.AddAttribute(9, "EntryIconType", EntryIconType.Password);
                // The standard "new-password" autocomplete token asks the browser to offer a new
                // password rather than fill in a saved one.
                __builder2.AddAttribute(10, "Autocomplete", "new-password");
                __builder2.AddAttribute(11, "Value", ViewModel.Model.NewPassword);
                // Each edit writes straight into Model.NewPassword. Creating the callback with
                // this as receiver re-renders this page afterwards, so the info text and error
                // state refresh.
                __builder2.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => ViewModel.Model.NewPassword = __value));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(13, "\n\n    ");
                __builder2.OpenElement(14, "span");
                __builder2.AddAttribute(15, "class", "terms-and-conditions-text font-subheadline-muted center");
                {
                    __builder2.AddContent(17, Resources.TermsAndConditionsPrefixDescription);
                    __builder2.OpenElement(18, "a");
                    // The anchor has no href, so the only thing it does is run OpenTermsCommand on
                    // click.
                    __builder2.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ViewModel.OpenTermsCommand.ExecuteAsync()));
                    {
                        __builder2.AddContent(21, Resources.TermsAndConditionsLinkText);
                    }
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }
    }
}
