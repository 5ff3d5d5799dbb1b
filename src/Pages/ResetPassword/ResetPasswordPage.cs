/*
 * Collects the membership id, last name and date of birth for the first reset-password step. Three
 * TextFields are bound two-way to the MembershipVerification held in ViewModel.Model, and each
 * shows its error text from the view model. BaseFlowPage's next action runs RequestCommand, whose
 * outcome reaches the page through the view model's error-text properties on the next render.
 */
using System;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.ResetPassword;

[Route(ROUTE)]
[Layout(typeof(RegisterHeaderLayout))]
public class ResetPasswordPage : ViewModelComponent<ResetPasswordVerificationViewModel>
{
	public const string ROUTE = "/resetpassword/verification";

	/// <summary>
	/// Model must hold a MembershipVerification before the first render: another type makes this
	/// cast throw, and a null Model makes the first field access throw.
	/// </summary>
	private MembershipVerification Verification => (MembershipVerification)ViewModel.Model;

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<BaseFlowPage>(0);
		__builder.AddAttribute(1, "ViewModel", ViewModel);
		__builder.AddAttribute(2, "HiddenStepBar", false);
		// The command is wrapped in a Func<Task> for BaseFlowPage and given null as its parameter,
		// so anything it needs must come from the view model and its model.
		__builder.AddAttribute(3, "NextCommand", new Func<System.Threading.Tasks.Task>(async () => await ViewModel.RequestCommand.ExecuteAsync(null)));
		__builder.AddAttribute(4, "ChildContent", (RenderFragment)(builder =>
		{
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "resetpassword_page__details_prompt font-subheadline");
			builder.OpenComponent<MarkdownLabel>(7);
			builder.AddAttribute(8, "Markdown", Core.Resources.ForgetPasswordDonotKnowMemberId);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenComponent<TextField>(9);
			builder.AddAttribute(10, "Label", Core.Resources.MembershipId);
			builder.AddAttribute(11, "InfoText", ViewModel.MembershipIdErrorText);
			// The error state is derived from the same text shown as InfoText: null or whitespace
			// text means the field is not flagged.
			builder.AddAttribute(12, "IsError", !string.IsNullOrWhiteSpace(ViewModel.MembershipIdErrorText));
			builder.AddAttribute(13, "Value", Verification.Username);
			// Typed values are written straight into the model, so the entered data lives on
			// Verification rather than in the page.
			builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Verification.Username = value));
			builder.CloseComponent();

			builder.OpenComponent<TextField>(15);
			builder.AddAttribute(16, "Label", Core.Resources.LastName);
			builder.AddAttribute(17, "InfoText", ViewModel.LastNameErrorText);
			builder.AddAttribute(18, "IsError", !string.IsNullOrWhiteSpace(ViewModel.LastNameErrorText));
			builder.AddAttribute(19, "Value", Verification.LastName);
			builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Verification.LastName = value));
			builder.CloseComponent();

			builder.OpenComponent<TextField>(21);
			builder.AddAttribute(22, "Label", Core.Resources.DateOfBirth);
			// With no date error the field shows the entry-format prompt as help text; once
			// DateOfBirthErrorText is set, that text replaces the prompt and IsError becomes true.
			builder.AddAttribute(23, "InfoText", string.IsNullOrWhiteSpace(ViewModel.DateOfBirthErrorText) ? Core.Resources.DateOfBirthEntryFormatPrompt : ViewModel.DateOfBirthErrorText);
			builder.AddAttribute(24, "IsError", !string.IsNullOrWhiteSpace(ViewModel.DateOfBirthErrorText));
			builder.AddAttribute(25, "EntryIconType", EntryIconType.Calendar);
			// The date field binds through DateValue and DateValueChanged with a nullable
			// DateTime, so an empty entry stays null in the model.
			builder.AddAttribute(26, "DateValue", Verification.DateOfBirth);
			builder.AddAttribute(27, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Verification.DateOfBirth = value));
			builder.CloseComponent();
		}));
		__builder.CloseComponent();
	}
}
