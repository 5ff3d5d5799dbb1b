/*
 * Shows the student declaration step of adding a person, inside BaseFlowPage with the back button
 * forced on, the step bar hidden and no sign-in help. Its content shows the person's full name
 * read-only, plus an institution field and a study-year field bound two-way to NewPerson. Below
 * them come a declaration checkbox bound to HasAcceptedTerm and an explanatory message. Every
 * value is read from and written back to the view model, and the flow's next step runs
 * ViewModel.NextCommand; the page itself checks none of the entries.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople
{
    [Route("/membership/addpeople/studentdeclaration"), Layout(typeof(MenuLayout))]
    public class StudentDeclarationPage : ViewModelComponent<StudentDeclarationViewModel>
    {

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)ViewModel);
            __builder.AddAttribute(2, "NextCommand", (Delegate)new Func<Task>(this.Next));
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (object)false);
            __builder.AddAttribute(4, "ForceShowBackButton", (object)true);
            __builder.AddAttribute(5, "HiddenStepBar", (object)true);
            // The fragment is re-run whenever BaseFlowPage renders it, so each field shows the
            // view model's current values.
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "content-container");
                __builder2.AddAttribute(9, "b-wr4gzvttac");
                __builder2.OpenComponent<TextField>(10);
                __builder2.AddAttribute(11, "Label", (object)Resources.Name);
                // The field is read-only and has no ValueChanged, so the name is only displayed,
                // recomputed from NewPerson on each render.
                __builder2.AddAttribute(12, "Value", (object)ViewModel.NewPerson.GetFullName());
                __builder2.AddAttribute(13, "ReadOnly", (object)true);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(14, "\n\n        ");
                __builder2.OpenComponent<TextField>(15);
                __builder2.AddAttribute(16, "Label", (object)Resources.SchoolInstitution);
                // Shows whatever SchoolErrorMessage holds at render time; this page never sets it.
                __builder2.AddAttribute(17, "ErrorText", (object)ViewModel.SchoolErrorMessage);
                __builder2.AddAttribute(18, "Value", (object)ViewModel.NewPerson.StudentDeclarationInstitution);
                // The setter lambda stores each edit in NewPerson.StudentDeclarationInstitution.
                // Because this page is the callback's receiver, the page re-renders after every
                // change, so Value and ErrorText reflect it.
                __builder2.AddAttribute(19, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.NewPerson.StudentDeclarationInstitution = __value, ViewModel.NewPerson.StudentDeclarationInstitution)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(20, "\n\n        ");
                __builder2.OpenComponent<TextField>(21);
                __builder2.AddAttribute(22, "Label", (object)Resources.YearStudyCommencesYYYY);
                // Editable, so the ValueChanged binding below writes each edit into
                // NewPerson.StudentYearText.
                __builder2.AddAttribute(23, "ReadOnly", (object)false);
                __builder2.AddAttribute(24, "Value", (object)ViewModel.NewPerson.StudentYearText);
                __builder2.AddAttribute(25, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.NewPerson.StudentYearText = __value, ViewModel.NewPerson.StudentYearText)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(26, "\n\n        ");
                __builder2.OpenElement(27, "span");
                __builder2.AddAttribute(28, "class", "checkbox-container declare_span");
                __builder2.AddAttribute(29, "b-wr4gzvttac");
                __builder2.OpenComponent<CheckBoxItem>(30);
                // IsChecked shows HasAcceptedTerm, and IsCheckedChanged writes the new state back
                // through HasAcceptedChangedHandler, after which the page re-renders as the
                // callback's receiver.
                __builder2.AddAttribute(31, "IsChecked", (object)ViewModel.HasAcceptedTerm);
                __builder2.AddAttribute(32, "IsCheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, this.HasAcceptedChangedHandler));
                __builder2.AddAttribute(33, "UseBlockDisplayForLabel", (object)true);
                __builder2.AddAttribute(34, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(35, "span");
                    __builder3.AddAttribute(36, "class", "font-subheadline");
                    __builder3.AddAttribute(37, "b-wr4gzvttac");
                    __builder3.AddContent(38, Resources.IDeclareTheAboveInformationIsCorrect);
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(39, "\n\n        ");
                __builder2.OpenElement(40, "div");
                __builder2.AddAttribute(41, "class", "font-caption-1 declare-messgae-div");
                __builder2.AddAttribute(42, "b-wr4gzvttac");
                __builder2.AddContent(43, Resources.AddPeopleStudentDeclarationMessage);
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Handed to BaseFlowPage as NextCommand; awaiting the command keeps any exception it
        /// throws on the returned task.
        /// </summary>
        async Task Next() => await ViewModel.NextCommand.ExecuteAsync();

        /// <summary>
        /// The handler sets only the flag; the checkbox's displayed state follows on the re-render
        /// that the EventCallback triggers.
        /// </summary>
        private void HasAcceptedChangedHandler(bool e)
        {
            ViewModel.HasAcceptedTerm = e;
        }

        [Inject] IJSRuntime jsRuntime { get; set; }
    }
}
