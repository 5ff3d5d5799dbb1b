/*
 * Renders the step of the rebate declaration flow that collects other people's details, at
 * /rebatedeclaration/otherpeople, inside the shared BaseFlowPage with the view model's NextCommand
 * as the next action. For each entry in the view model's People list it draws a block with first
 * name, last name, date of birth, gender and a dependant-child checkbox. Each block pairs
 * People[i], which only supplies suggestions, with RebatePeople[i], which holds the edited values
 * and error texts and receives every change. Nothing is rendered until both lists are non-null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/otherpeople")]
    public class RebateDeclarationOtherPeoplePage : ViewModelComponent<RebateDeclarationOtherPeopleViewModel>
    {
        /// <summary>
        /// The person blocks are passed as ChildContent and are built when BaseFlowPage renders
        /// them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "NextCommand", new Func<Task>(async () => await ViewModel.NextCommand.ExecuteAsync(null)));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            builder.AddAttribute(4, "ChildContent", new RenderFragment(BuildPeople));
            builder.CloseComponent();
        }

        private void BuildPeople(RenderTreeBuilder builder)
        {
            // If either list is null, the whole content is skipped, including the outer container.
            if (ViewModel.People == null || ViewModel.RebatePeople == null)
            {
                return;
            }

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "other-people-content");
            builder.AddAttribute(7, "b-2qmmyn62rs");

            // The loop runs over People but indexes RebatePeople with the same index, so
            // RebatePeople must hold at least People.Count entries or the indexer fails partway
            // through the render. The same sequence numbers repeat on each pass and no keys are
            // set, so the renderer matches person blocks by position.
            for (int index = 0; index < ViewModel.People.Count; index++)
            {
                RebateDeclarationPerson person = ViewModel.People[index];
                // rebatePerson is declared inside the loop body, so each callback below captures
                // its own entry and writes to the right person even though it runs after the loop
                // has finished.
                RebateDeclarationPerson rebatePerson = ViewModel.RebatePeople[index];

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "person-container");
                builder.AddAttribute(10, "b-2qmmyn62rs");

                builder.OpenElement(11, "h3");
                builder.AddAttribute(12, "class", "font-title-2");
                builder.AddAttribute(13, "b-2qmmyn62rs");
                // The heading is the one-based position: index 0 gives "Person1", with no space
                // between the word and the number.
                builder.AddContent(14, "Person" + (index + 1));
                builder.CloseElement();
                builder.AddMarkupContent(15, "\n                ");

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "field-collapse-container");
                builder.AddAttribute(18, "b-2qmmyn62rs");

                builder.OpenComponent<TextField>(19);
                builder.AddAttribute(20, "Label", "First name");
                builder.AddAttribute(21, "ErrorText", rebatePerson.GivenNameErrorText);
                // Suggestions come from the matching People entry unless PrefillMemberData is
                // true, in which case none are given.
                builder.AddAttribute(22, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { person.GivenName });
                builder.AddAttribute(23, "Value", rebatePerson.GivenName);
                builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rebatePerson.GivenName = value));
                builder.CloseComponent();
                builder.AddMarkupContent(25, "\n                    ");

                builder.OpenComponent<TextField>(26);
                builder.AddAttribute(27, "Label", "Last name");
                builder.AddAttribute(28, "ErrorText", rebatePerson.SurnameErrorText);
                builder.AddAttribute(29, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { person.Surname });
                builder.AddAttribute(30, "Value", rebatePerson.Surname);
                builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rebatePerson.Surname = value));
                builder.CloseComponent();

                builder.CloseElement();
                builder.AddMarkupContent(32, "\n\n                ");

                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "field-collapse-container");
                builder.AddAttribute(35, "b-2qmmyn62rs");

                builder.OpenComponent<TextField>(36);
                builder.AddAttribute(37, "Label", Resources.DateOfBirth);
                builder.AddAttribute(38, "ErrorText", rebatePerson.DateOfBirthErrorText);
                builder.AddAttribute(39, "EntryIconType", EntryIconType.Calendar);
                // The suggested date is formatted day first, so 5 March 1990 becomes 05/03/1990
                // where the current culture's date separator is a slash; a null DateOfBirth gives
                // a null entry. The field value itself is bound as a DateTime? through DateValue
                // and DateValueChanged.
                builder.AddAttribute(40, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { person.DateOfBirth?.ToString("dd/MM/yyyy") });
                builder.AddAttribute(41, "DateValue", rebatePerson.DateOfBirth);
                builder.AddAttribute(42, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => rebatePerson.DateOfBirth = value));
                builder.CloseComponent();
                builder.AddMarkupContent(43, "\n                    ");

                builder.OpenComponent<TextField>(44);
                builder.AddAttribute(45, "Label", "Gender");
                builder.AddAttribute(46, "ErrorText", rebatePerson.GenderErrorText);
                // Options come from the Gender enum while the bound value stays a string, and this
                // field gets no suggestion list.
                builder.AddAttribute(47, "EnumType", typeof(Gender));
                builder.AddAttribute(48, "EntryIconType", EntryIconType.Dropdown);
                builder.AddAttribute(49, "Value", rebatePerson.Gender);
                builder.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rebatePerson.Gender = value));
                builder.CloseComponent();

                builder.CloseElement();
                builder.AddMarkupContent(51, "\n\n                ");

                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "checkbox-container");
                builder.AddAttribute(54, "b-2qmmyn62rs");

                builder.OpenComponent<CheckBoxItem>(55);
                builder.AddAttribute(56, "IsChecked", rebatePerson.IsDependant);
                // IsDependant is written directly on this person's RebatePeople entry; People
                // supplies no suggestion for it.
                builder.AddAttribute(57, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, value => rebatePerson.IsDependant = value));
                builder.AddAttribute(58, "ChildContent", new RenderFragment(content =>
                {
                    content.AddMarkupContent(59, "<span class=\"font-subheadline\" b-2qmmyn62rs>Dependant child</span>");
                }));
                builder.CloseComponent();

                // Closes the checkbox container and then the person block; the outer content div
                // is closed after the loop.
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
