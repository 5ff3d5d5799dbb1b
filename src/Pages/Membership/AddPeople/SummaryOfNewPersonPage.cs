/*
 * Lists every person gathered so far as a NewPersonCard, followed by a link to add another person,
 * all inside BaseFlowPage with the back button forced on and the step bar hidden. Editing goes
 * straight to ViewModel.EditCommand, and deleting goes through Delete so the list redraws. The add
 * link runs AddPeopleCommand, and the flow's next step runs NextCommand.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople
{
    [Route("/membership/addpeople/summaryofnewperson"), Layout(typeof(MenuLayout))]
    public class SummaryOfNewPersonPage : ViewModelComponent<SummaryOfNewPersonViewModel>
    {

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)ViewModel);
            __builder.AddAttribute(2, "NextCommand", (Delegate)new Func<Task>(this.Next));
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (object)false);
            __builder.AddAttribute(4, "ForceShowBackButton", (object)true);
            __builder.AddAttribute(5, "HiddenStepBar", (object)true);
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "content-container");
                __builder2.AddAttribute(9, "b-bbpd2u2b1i");
                // Cards carry no key, so after a removal Blazor reuses the existing cards by
                // position; an empty list leaves only the add link.
                foreach (var person in ViewModel.ListOfPerson)
                {
                    __builder2.OpenComponent<NewPersonCard>(10);
                    __builder2.AddAttribute(11, "Person", (object)person);
                    __builder2.AddAttribute(12, "EditCommand", (object)ViewModel.EditCommand);
                    __builder2.AddAttribute(13, "DeleteFunction", (Delegate)new Func<AddMembershipPeoplePerson, Task>(this.Delete));
                    __builder2.CloseComponent();
                }
                __builder2.OpenElement(14, "a");
                __builder2.AddAttribute(15, "class", "link button-div");
                // Registered as an EventCallback on this page, so the page re-renders once
                // AddPeopleCommand finishes.
                __builder2.AddAttribute(16, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
            {
                await ViewModel.AddPeopleCommand.ExecuteAsync();
            }));
                __builder2.AddAttribute(17, "b-bbpd2u2b1i");
                // Draws the add icon at a fixed 24 by 24 size.
                __builder2.OpenComponent<SvgImage>(18);
                __builder2.AddAttribute(19, "Id", (object)"button_icon_add_file");
                __builder2.AddAttribute(20, "Width", (object)(int?)24);
                __builder2.AddAttribute(21, "Height", (object)(int?)24);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(22, "\n            ");
                __builder2.OpenElement(23, "div");
                __builder2.AddAttribute(24, "class", "button-text font-navigation-2");
                __builder2.AddAttribute(25, "b-bbpd2u2b1i");
                __builder2.AddContent(26, Resources.AddAnotherPerson);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        async Task Next() => await ViewModel.NextCommand.ExecuteAsync();
        /// <summary>
        /// Cards receive Delete as a plain Func delegate, not an EventCallback, so nothing
        /// re-renders this page automatically; StateHasChanged redraws the loop once DeleteCommand
        /// has finished.
        /// </summary>
        async Task Delete(AddMembershipPeoplePerson person)
        {
            await ViewModel.DeleteCommand.ExecuteAsync(person);
            StateHasChanged();
        }


        [Inject] IJSRuntime jsRuntime { get; set; }
    }
}
