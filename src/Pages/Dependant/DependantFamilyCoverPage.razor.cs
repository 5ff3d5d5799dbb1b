/*
 * Asks whether to continue family cover, using two radio buttons that share the name
 * "ContinueFamilyCover". The radios are not bound to the view model. When Next is pressed, OnNext
 * reads the checked value from the browser through the getRadioValue script function. It then
 * parses that value as a bool and runs ContinueFamilyCoverCommand for true or EndCoverCommand for
 * false. If there is no usable selection, it sets the view model's error text instead.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{
    [Route("/dependant/FamilyCover")]
    public class DependantFamilyCoverPage : ViewModelComponent<DependantFamilyCoverViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "NextBtnText", Resources.Next);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(OnNext));
            builder.AddAttribute(4, "ChildContent", new RenderFragment(BuildContent));
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            // A fieldset with a legend groups the two radios under the question text as one
            // labelled set.
            builder.OpenElement(5, "fieldset");
            builder.AddAttribute(6, "class", "radio-question");

            builder.OpenElement(7, "legend");
            builder.AddAttribute(8, "class", "radio-question__legend font-title-3");
            builder.OpenComponent<MarkdownLabel>(9);
            builder.AddAttribute(10, "Markdown", ViewModel.BodyLabel);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(12, "p");
            builder.AddAttribute(13, "class", "radio-question__details font-subheadline");
            builder.AddContent(14, ViewModel.SubtextLabel);
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "radio-question__answers radio-question__answers--wider");

            builder.OpenComponent<RadioField>(18);
            // This name must match the string OnNext passes to getRadioValue, or the selection
            // cannot be read back.
            builder.AddAttribute(19, "Name", "ContinueFamilyCover");
            builder.AddAttribute(20, "Id", "ContFamilyCover_Yes");
            // The values are the literal strings "true" and "false" so that bool.TryParse in
            // OnNext can turn them into the branch choice.
            builder.AddAttribute(21, "Value", "true");
            builder.AddAttribute(22, "IconId", "button_icon_tick");
            builder.AddAttribute(23, "Label", Resources.YesContinueFamilyCoverage);
            builder.CloseComponent();

            builder.OpenComponent<RadioField>(25);
            builder.AddAttribute(26, "Name", "ContinueFamilyCover");
            builder.AddAttribute(27, "Id", "ContFamilyCover_No");
            // Parses to false, which routes OnNext to EndCoverCommand.
            builder.AddAttribute(28, "Value", "false");
            builder.AddAttribute(29, "IconId", "button_icon_cross");
            builder.AddAttribute(30, "Label", Resources.NoEndFamilyCoverage);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        public async Task OnNext()
        {
            // The result is a raw string straight from the DOM, not a view model value.
            var selectedValue = await JS.InvokeAsync<string>("getRadioValue", "ContinueFamilyCover");
            // A null result or any text other than "true" or "false" (ignoring case) falls through
            // to the error branch.
            if (selectedValue != null &&
                bool.TryParse(selectedValue, out var result))
            {
                if (result)
                {
                    await ViewModel.ContinueFamilyCoverCommand.ExecuteAsync(null);
                }
                else
                {
                    await ViewModel.EndCoverCommand.ExecuteAsync(null);
                }
            }
            else
            {
                // No command runs in this case; the page only shows a prompt to choose an option.
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
        }
    }
}
