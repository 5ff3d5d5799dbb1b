/*
 * Lets the member choose how to receive a reset code. With more than one entry in
 * ViewModel.Communications it renders a radio list whose values are list indexes. When
 * ShowMaskCommunications is set, that list has a masked heading and generic Email or Phone labels;
 * otherwise it shows the raw contacts. With a single entry it shows only a title and icon for that
 * channel. Next, handed to BaseFlowPage as NextCommand, reads the checked radio through the
 * getRadioValue JavaScript function, maps the index back to an entry and runs RequestCodeCommand
 * with it. When nothing usable is found, Next navigates to the no-communication page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.ResetPassword;

[Route(ROUTE)]
[Layout(typeof(RegisterHeaderLayout))]
public class ResetPasswordSelectCommunicationPage : ViewModelComponent<ResetPasswordSelectCommunicationViewModel>
{
	public const string ROUTE = "/resetpassword/selectcommunication";

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<BaseFlowPage>(0);
		__builder.AddAttribute(1, "ViewModel", ViewModel);
		__builder.AddAttribute(2, "HiddenStepBar", false);
		__builder.AddAttribute(3, "NextCommand", new Func<Task>(Next));
		__builder.AddAttribute(4, "ChildContent", (RenderFragment)(builder =>
		{
			// A null list renders nothing inside the flow page, not even the contact-us text at
			// the end.
			if (ViewModel?.Communications != null)
			{
				// Zero or one entry takes the else branch; with zero, FirstOrDefault yields null
				// and only the contact-us text is shown.
				if (ViewModel.Communications.Count() > 1)
				{
					builder.OpenElement(5, "fieldset");
					// Masked mode replaces the legend with a confirm-identity heading and the view
					// model's code description.
					if (ViewModel.ShowMaskCommunications)
					{
						builder.OpenElement(6, "div");
						builder.AddAttribute(7, "class", "font-title-3 center enter-one-time-div");
						builder.AddContent(8, Core.Resources.ConfirmYourIdentityViaSecurityCode);
						builder.CloseElement();

						builder.OpenElement(9, "div");
						builder.AddAttribute(10, "class", "font-body center");
						builder.AddContent(11, ViewModel.WeSentYourCodeDescription);
						builder.CloseElement();
					}
					else
					{
						builder.OpenElement(12, "legend");
						builder.AddAttribute(13, "class", "font-title-3 center-text");
						builder.AddContent(14, Core.Resources.HowWouldYouLikeToReceiveYourResetCode);
						builder.CloseElement();
					}

					builder.OpenElement(15, "div");
					builder.AddAttribute(16, "class", " justify-content-center radio-list-container");
					builder.AddAttribute(17, "id", "communicationContainer");
					foreach (var communication in ViewModel.Communications)
					{
						// IndexOf returns the first equal entry, so two equal entries would both
						// get that index and the same radio id.
						var count = ViewModel.Communications.IndexOf(communication);
						// For example, the third entry gets id radioInput2 and value "2"; the
						// label's for attribute uses the same id, so clicking the label checks the
						// hidden input.
						var radioInputId = "radioInput" + count;
						// Any method other than Email is rendered with the mobile icon and the
						// Phone label.
						if (communication.Method == CommunicationMethod.Email)
						{
							builder.OpenElement(18, "input");
							builder.AddAttribute(19, "type", "radio");
							builder.AddAttribute(20, "name", "radioCommunication");
							builder.AddAttribute(21, "class", "form-check-input visuallyhidden");
							builder.AddAttribute(22, "id", radioInputId);
							// The radio value is the list index; Next matches the selection back
							// by that index.
							builder.AddAttribute(23, "Value", count.ToString());
							builder.CloseElement();

							builder.OpenElement(24, "label");
							builder.AddAttribute(25, "class", "font-subheadline");
							builder.AddAttribute(26, "for", radioInputId);
							builder.OpenComponent<SvgImage>(27);
							builder.AddAttribute(28, "Id", "button_icon_email");
							builder.AddAttribute(29, "Width", (int?)40);
							builder.AddAttribute(30, "Height", (int?)40);
							builder.AddAttribute(31, "ClassName", "horizontal-center");
							builder.CloseComponent();
							builder.OpenElement(32, "span");
							builder.AddAttribute(33, "class", "button-text");
							// Masked mode shows only the word Email; unmasked mode shows the full
							// contact value.
							builder.AddContent(34, ViewModel.ShowMaskCommunications ? Core.Resources.Email : communication.Contact);
							builder.CloseElement();
							builder.CloseElement();
						}
						else
						{
							builder.OpenElement(35, "input");
							builder.AddAttribute(36, "type", "radio");
							builder.AddAttribute(37, "name", "radioCommunication");
							builder.AddAttribute(38, "class", "form-check-input visuallyhidden");
							builder.AddAttribute(39, "id", radioInputId);
							builder.AddAttribute(40, "Value", count.ToString());
							builder.CloseElement();

							builder.OpenElement(41, "label");
							builder.AddAttribute(42, "class", "font-subheadline");
							builder.AddAttribute(43, "for", radioInputId);
							builder.OpenComponent<SvgImage>(44);
							builder.AddAttribute(45, "Id", "button_icon_mobile");
							builder.AddAttribute(46, "Width", (int?)40);
							builder.AddAttribute(47, "Height", (int?)40);
							builder.AddAttribute(48, "ClassName", "horizontal-center");
							builder.CloseComponent();
							builder.OpenElement(49, "span");
							builder.AddAttribute(50, "class", "button-text");
							builder.AddContent(51, ViewModel.ShowMaskCommunications ? Core.Resources.Phone : communication.Contact);
							builder.CloseElement();
							builder.CloseElement();
						}
					}
					// Closes the radio container and then the fieldset opened above.
					builder.CloseElement();
					builder.CloseElement();
				}
				else
				{
					var communication = ViewModel.Communications.FirstOrDefault();
					if (communication is {})
					{
						builder.OpenElement(52, "div");
						builder.AddAttribute(53, "id", "title");
						builder.AddAttribute(54, "class", "font-title-3 center-text content-card__content-container-margin-top");
						// The masked title needs both the flag and a non-blank MaskContact, which
						// is formatted into the resource's placeholder; otherwise a generic title
						// without any contact is shown.
						if (ViewModel.ShowMaskCommunications && !string.IsNullOrWhiteSpace(communication.MaskContact))
						{
							builder.AddContent(55, communication.Method == CommunicationMethod.Email
								? string.Format(Core.Resources.ResetCodeViaEmailWithMask, communication.MaskContact)
								: string.Format(Core.Resources.ResetCodeViaSmsWithMask, communication.MaskContact));
						}
						else
						{
							builder.AddContent(56, communication.Method == CommunicationMethod.Email
								? Core.Resources.ResetCodeViaEmail
								: Core.Resources.ResetCodeViaSms);
						}
						builder.CloseElement();

						builder.OpenElement(57, "div");
						builder.AddAttribute(58, "class", "center-text feature-content-icon");
						builder.OpenComponent<SvgImage>(59);
						// The icon follows the same Email versus everything-else split as the
						// title.
						builder.AddAttribute(60, "Id", communication.Method == CommunicationMethod.Email ? "content_email" : "content_sms");
						builder.AddAttribute(61, "Width", (int?)75);
						builder.AddAttribute(62, "Height", (int?)75);
						builder.AddAttribute(63, "ClassName", "horizontal-center");
						builder.CloseComponent();
						builder.CloseElement();
					}
				}

				// Rendered for every non-null list, whatever its count.
				builder.OpenElement(64, "div");
				builder.AddAttribute(65, "class", "center-text register-communication-contactus-description font-subheadline-muted");
				builder.OpenElement(66, "p");
				builder.OpenComponent<SmartLabel>(67);
				builder.AddAttribute(68, "Text", Core.Resources.NoAccessToContactDetails);
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
			}
		}));
		__builder.CloseComponent();
	}

	protected override void OnInitialized()
	{
		base.OnInitialized();
	}

	private async Task Next()
	{
		// Uses the same Count() > 1 test as the render, so the list must not change between
		// rendering and pressing next.
		if (ViewModel.Communications.Count() > 1)
		{
			// A null result, meaning no radio in the group is checked, sets the select-an-option
			// error and leaves the page as it is.
			var selectedCommunicationString = await JS.InvokeAsync<string>("getRadioValue", "radioCommunication");
			if (selectedCommunicationString is {})
			{
				// For example, "1" with two entries picks the second; "5" or non-numeric text
				// gives null, which leads to the no-communication page.
				var selectedCommunication = int.TryParse(selectedCommunicationString, out var selectedIndex)
					? ViewModel.Communications.ElementAtOrDefault(selectedIndex)
					: default;

				if (selectedCommunication is {})
				{
					await ViewModel.RequestCodeCommand.ExecuteAsync(selectedCommunication);
				}
				else
				{
					await NavigationService.Navigate<ResetPasswordNoCommunicationViewModel>();
				}
			}
			else
			{
				ViewModel.ErrorText = Core.Resources.PleaseSelectAnOption;
			}
		}
		else
		{
			// Reached with zero or one entry; an empty list makes FirstOrDefault return null.
			var firstOrDefaultCommunication = ViewModel.Communications.FirstOrDefault();

			// A null entry fails this pattern, so an empty list navigates to the no-communication
			// page.
			if (firstOrDefaultCommunication is {Method: { } communicationMethod})
			{
				// The first entry matches its own method, so First returns the first entry itself.
				await ViewModel.RequestCodeCommand.ExecuteAsync(ViewModel.Communications.Where(x => x.Method == communicationMethod).First());
			}
			else
			{
				await NavigationService.Navigate<ResetPasswordNoCommunicationViewModel>();
			}
		}
	}
}
