/*
 * Asks whether a dependant is still studying, as a fieldset with a heading, a plain-text
 * description and two radio buttons in the group "isStillAStudent". The next button always runs
 * OnNext, which reads the chosen radio value back through JavaScript. A yes runs
 * StudentDeclarationCommand and a no runs NotStudentCommand. Without a parsable choice, OnNext
 * sets ErrorText and runs neither command, so the user stays on this step.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{
    [Route("/dependant/StudentStatus")]
    public class StudentStatusPage : ViewModelComponent<StudentStatusViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextBtnText", Resources.Next);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(OnNext));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                // A fieldset with a legend groups the two radios under the heading as one question
                // in HTML semantics.
                content.OpenElement(5, "fieldset");
                content.AddAttribute(6, "class", "radio-question");
                content.OpenElement(7, "legend");
                content.AddAttribute(8, "class", "radio-question__legend font-title-3");
                content.OpenComponent<MarkdownLabel>(9);
                content.AddAttribute(10, "Markdown", ViewModel.Heading);
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(11, "\n\n        ");
                content.OpenElement(12, "p");
                content.AddAttribute(13, "class", "radio-question__details font-subheadline");
                // The description is added as plain text and is escaped, whereas the heading is
                // rendered through MarkdownLabel.
                content.AddContent(14, ViewModel.Description);
                content.CloseElement();
                content.AddMarkupContent(15, "\n\n        ");
                content.OpenElement(16, "div");
                content.AddAttribute(17, "class", "radio-question__answers radio-question__answers--wider");
                content.OpenComponent<RadioField>(18);
                // OnNext passes this name to getRadioValue and parses the "true" and "false"
                // Values set below, so the name and values must stay in step with it.
                content.AddAttribute(19, "Name", "isStillAStudent");
                content.AddAttribute(20, "Id", "Student_Yes");
                content.AddAttribute(21, "Value", "true");
                content.AddAttribute(22, "IconId", "button_icon_tick");
                // The yes label comes from the view model, while the no label is a fixed resource
                // string.
                content.AddAttribute(23, "Label", ViewModel.StudentButtonText);
                content.CloseComponent();
                content.AddMarkupContent(24, "\n            ");
                content.OpenComponent<RadioField>(25);
                content.AddAttribute(26, "Name", "isStillAStudent");
                content.AddAttribute(27, "Id", "Student_No");
                content.AddAttribute(28, "Value", "false");
                content.AddAttribute(29, "IconId", "button_icon_cross");
                content.AddAttribute(30, "Label", Resources.NoTheyAreNotStudying);
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        public async Task OnNext()
        {
            // The selected value of the radio group comes back from JS interop as a string.
            var isStudent = await JS.InvokeAsync<string>("getRadioValue", "isStillAStudent");

            bool value;
            // bool.TryParse ignores letter case, so "True" also takes the yes path. A null result
            // or any other string goes to the else branch.
            if (isStudent != null && bool.TryParse(isStudent, out value))
            {
                if (value)
                {
                    await ViewModel.StudentDeclarationCommand.ExecuteAsync(null);
                }
                else
                {
                    await ViewModel.NotStudentCommand.ExecuteAsync(null);
                }
            }
            else
            {
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
        }
    }
}
