/*
 * Renders the dead end of the reset-password flow, reached from the communication-selection page
 * when no usable contact entry is found: a title, a 70-pixel alert icon, an explanation and a
 * contact-us label. All of it is child content of BaseFlowPage, which gets the view model and
 * keeps its step bar visible.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.ResetPassword;

[Route(ROUTE)]
[Layout(typeof(RegisterHeaderLayout))]
public class ResetPasswordNoComminicationPage : ViewModelComponent<ResetPasswordNoCommunicationViewModel>
{
	public const string ROUTE = "/resetpassword/nocommunication";

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The integers passed to the builder are fixed sequence numbers that the renderer uses to
		// match one render against the next, so a new element needs a number not already used in
		// this method.
		__builder.OpenComponent<BaseFlowPage>(0);
		__builder.AddAttribute(1, "ViewModel", ViewModel);
		__builder.AddAttribute(2, "HiddenStepBar", false);
		// The lambda runs whenever BaseFlowPage renders its ChildContent, so resource text is read
		// again on each render.
		__builder.AddAttribute(3, "ChildContent", (RenderFragment)(builder =>
		{
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "font-title-3 center-text content-card__content-container-margin-top");
			builder.AddContent(6, Core.Resources.NoCommunicationDetailsFound);
			builder.CloseElement();

			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "center-text feature-content-icon");
			builder.OpenComponent<SvgImage>(9);
			builder.AddAttribute(10, "Id", "content_alert");
			builder.AddAttribute(11, "Width", (int?)70);
			builder.AddAttribute(12, "Height", (int?)70);
			builder.AddAttribute(13, "ClassName", "horizontal-center");
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(14, "div");
			builder.AddAttribute(15, "class", "center-text  font-subheadline");
			builder.AddContent(16, Core.Resources.CommunicationDetailsRequiredToSendCode);
			builder.CloseElement();

			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "center-text  resetpassword-communication-contactus-description font-subheadline-muted padding-top");
			builder.OpenElement(19, "p");
			// The contact-us text goes through SmartLabel rather than plain AddContent, so how it
			// is displayed is decided by that component.
			builder.OpenComponent<SmartLabel>(20);
			builder.AddAttribute(21, "Text", Core.Resources.ContactUsToAddCommunicationDetails);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}));
		__builder.CloseComponent();
	}
		
	private CommunicationMethod SelectedCommunicationMethod { get; set; }
		
	/// <summary>
	/// Each time the component initializes, the selected method is reset to Unknown after the base
	/// setup has run.
	/// </summary>
	protected override void OnInitialized()
	{
		base.OnInitialized();
		SelectedCommunicationMethod = CommunicationMethod.Unknown;
	}
		
	/// <summary>
	/// Only sets the view model's error text to the select-an-option prompt; it requests nothing
	/// and does not navigate.
	/// </summary>
	private async Task Next()
	{
		ViewModel.ErrorText = Core.Resources.PleaseSelectAnOption;
	}
}
