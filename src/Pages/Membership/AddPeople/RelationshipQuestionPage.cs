/*
 * Renders the relationship-choice step of the add-person flow: one RadioField for each entry in
 * ViewModel.Relationships, all in the radio group "radioCovers", inside a BaseFlowPage with a
 * Cancel left button and a help message. The selection is not bound in C#. Next reads the checked
 * radio's value through the JavaScript function getRadioValue, maps it back to a type with
 * AddPeopleTypeHelper, sets SelectedType and then runs NextCommand. Cancel runs ExitCommand.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople;

[Layout(typeof(MenuLayout))]
[Route("/membership/addpeople/relationshipquestion")]
public class RelationshipQuestionPage
	: ViewModelComponent<RelationshipQuestionViewModel>
{
	[Inject]
	private IJSRuntime jsRuntime { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<BaseFlowPage>(0);
		builder.AddAttribute(1, "ViewModel", ViewModel);
		builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
		builder.AddAttribute(3, "ShowSignInHelpMessage", false);
		builder.AddAttribute(4, "HiddenStepBar", true);
		builder.AddAttribute(5, "LeftBtnText", Resources.Cancel);
		builder.AddAttribute(6, "UseSecondaryStyleForLeftButton", true);
		builder.AddAttribute(7, "LeftBtnFunction", new Func<Task>(LeftBtnClicked));
		builder.AddAttribute(8, "ShowHelpMessageAboveBtn", true);
		builder.AddAttribute(9, "HelpMessage", ViewModel.AddPersonDependentText);
		builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(11, "div");
			content.AddAttribute(12, "class", "radio-question-div");
			// Every loop pass reuses the same sequence numbers, which Blazor allows; with no key
			// set, radios are matched by position between renders.
			foreach (var relationship in ViewModel.Relationships)
			{
				content.OpenComponent<RadioField>(14);
				content.AddAttribute(15, "UseForAddPeople", true);
				content.AddAttribute(16, "IconId", AddPeopleTypeHelper.GetAddPeopleIcon(relationship));
				// The shared name puts the radios in one group so only one can be checked, and
				// Next passes the same name to getRadioValue, so both must change together.
				content.AddAttribute(17, "Name", "radioCovers");
				content.AddAttribute(18, "Id", AddPeopleTypeHelper.GetValue(relationship));
				// Id and Value both come from GetValue, and Next turns that string back with
				// GetAddPeopleType, so the two helpers must stay inverses.
				content.AddAttribute(19, "Value", AddPeopleTypeHelper.GetValue(relationship));
				content.AddAttribute(20, "Label", AddPeopleTypeHelper.GetString(relationship, ViewModel.MaximumNewbornAgeMonths, ViewModel.MaxDependentAge));
				content.CloseComponent();
			}
			content.CloseElement();
		}));
		builder.CloseComponent();
	}

	private async Task Next()
	{
		var checkedValue = await JS.InvokeAsync<string>("getRadioValue", "radioCovers");
		// When no radio is checked the call yields null and Next returns without advancing,
		// leaving the user on this step.
		if (checkedValue != null)
		{
			ViewModel.SelectedType = AddPeopleTypeHelper.GetAddPeopleType(checkedValue);
			await ViewModel.NextCommand.ExecuteAsync(null);
		}
	}

	private async Task LeftBtnClicked()
	{
		await ViewModel.ExitCommand.ExecuteAsync(null);
	}
}
