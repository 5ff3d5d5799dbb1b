/*
 * Renders the change-password form, which uses two view models: the page's own holds the current
 * password and validates it, and an injected NewPasswordViewModel holds the new password and
 * performs the change. The base page's next button runs validation. During initialization the page
 * gives its ValidateSuccess method to the view model as a callback. That method copies the current
 * password across, runs the change command and copies any error text back.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MobileHealthFund.Web.Components;
using Blazored.LocalStorage;
using Blazored.Modal;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MvvmCross;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MvvmCross.Commands;
using Fusion.MobileHealthFund.Core.ViewModels.ChangePassword;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.ChangePassword
{
    [Route("/changepassword/currentpassword")]
    public class CurrentPasswordPage : ViewModelComponent<CurrentPasswordViewModel>
    {
        /// <summary>
        /// This view model is injected, not created here, so its lifetime and whether other pages
        /// share it depend on how it is registered.
        /// </summary>
        [Inject] public NewPasswordViewModel? NewPasswordViewModel { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            // NextClicked is handed to BaseContentPage as its update function, with the back
            // button hidden and the next button relabelled.
            builder.AddAttribute(2, "UpdateFunction", new Func<Task>(NextClicked));
            builder.AddAttribute(3, "FullWidthBtns", true);
            builder.AddAttribute(4, "HideBackBtn", true);
            builder.AddAttribute(5, "NextBtnText", Resources.ChangePassword);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(7, "div");
                content.AddAttribute(8, "id", "container");

                content.OpenElement(9, "div");
                content.AddAttribute(10, "class", "content-card__content-title font-subheadline");
                content.AddContent(11, Resources.PleaseEnterYourCurrentPasswordAndNewPassword);
                content.CloseElement();

                content.OpenComponent<TextField>(12);
                content.AddAttribute(13, "Label", Resources.CurrentPassword);
                content.AddAttribute(14, "ErrorText", ViewModel!.ErrorMessage);
                content.AddAttribute(15, "EntryIconType", EntryIconType.Password);
                content.AddAttribute(16, "Autocomplete", "new-password");
                // Value and ValueChanged form a two-way binding: each edit is written into the
                // view model, and because the callback is created with this as receiver, the page
                // re-renders afterwards.
                content.AddAttribute(17, "Value", ViewModel!.Password);
                content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel!.Password = value));
                content.CloseComponent();

                content.OpenComponent<TextField>(19);
                content.AddAttribute(20, "Label", Resources.NewPassword);
                // The hint text and error state for this field come from the other view model;
                // this page does not validate the new password itself.
                content.AddAttribute(21, "InfoText", NewPasswordViewModel!.PasswordInfoText);
                content.AddAttribute(22, "IsError", NewPasswordViewModel!.PasswordHasError);
                content.AddAttribute(23, "EntryIconType", EntryIconType.Password);
                content.AddAttribute(24, "Autocomplete", "new-password");
                content.AddAttribute(25, "Value", NewPasswordViewModel!.NewPassword);
                content.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => NewPasswordViewModel!.NewPassword = value));
                content.CloseComponent();

                content.OpenElement(27, "div");
                content.AddAttribute(28, "class", "center-text");
                // type button stops the element from acting as a submit button in any enclosing
                // form.
                content.OpenElement(29, "button");
                content.AddAttribute(30, "id", "forgotPassword");
                content.AddAttribute(31, "type", "button");
                content.AddAttribute(32, "class", "font-subheadline btn-link | u-focus-keyboard--button");
                // The async lambda awaits the command and passes null as its parameter.
                content.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ViewModel!.ForgotPasswordCommand.ExecuteAsync(null)));
                content.AddContent(34, Resources.ForgottenPassword);
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // The callback is registered after base initialization, which must already have set
            // ViewModel. ValidateSuccess is referenced nowhere else in this class.
            ViewModel!.ValidateSuccessCallBackWeb = ValidateSuccess;
        }

        async Task ValidateSuccess()
        {
            // The current password is set before the change command runs so that the command uses
            // the value typed into the first field.
            NewPasswordViewModel!.SetCurrentPassword(ViewModel!.Password);
            await NewPasswordViewModel!.ChangePasswordCommand.ExecuteAsync(null);
            // Blank or whitespace-only error text counts as success and resets ErrorText to an
            // empty string, so an error from an earlier attempt is not carried over.
            if (!string.IsNullOrWhiteSpace(NewPasswordViewModel!.ErrorText))
            {
                ViewModel!.ErrorText = NewPasswordViewModel!.ErrorText;
            }
            else
            {
                ViewModel!.ErrorText = "";
            }
        }

        async Task NextClicked()
        {
            // This only starts validation; the change itself happens in ValidateSuccess when the
            // view model calls it back.
            await ViewModel!.ValidatePasswordCommand.ExecuteAsync();
        }
    }
}
