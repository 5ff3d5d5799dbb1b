/*
 * Ends the reset-password flow with a BaseDialog inside BaseContentPage, whose padding is
 * disabled. The dialog says the password was changed, invites sign-in and binds its button to the
 * view model's sign-in command.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.ResetPassword;

[Route(ROUTE)]
[Layout(typeof(RegisterHeaderLayout))]
public class ResetPasswordSubmitSuccess : ViewModelComponent<ResetPasswordSubmitSuccessViewModel>
{
	public const string ROUTE = "/resetpassword/submitsuccess";

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<BaseContentPage>(0);
		__builder.AddAttribute(1, "ViewModel", ViewModel);
		__builder.AddAttribute(2, "ContentPaddingDisabled", true);
		__builder.AddAttribute(3, "ChildContent", (RenderFragment)(builder =>
		{
			builder.OpenComponent<BaseDialog>(4);
			builder.AddAttribute(5, "MainText", Core.Resources.YourPasswordHasBeenChanged);
			builder.AddAttribute(6, "Subtext", Core.Resources.YouMayNowSignInWithYourNewPassword);
			builder.AddAttribute(7, "Buttontext", Core.Resources.SignIn);
			// What the button does after a reset is decided by ViewModel.SignInCommand, not by
			// this page.
			builder.AddAttribute(8, "Command", ViewModel.SignInCommand);
			builder.AddAttribute(9, "ArrowIconOnLeft", false);
			builder.CloseComponent();
		}));
		__builder.CloseComponent();
	}
}
