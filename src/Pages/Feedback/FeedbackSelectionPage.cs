/*
 * Lets the user pick a feedback type from three radio options: a feature suggestion, a problem
 * report and general feedback. The options sit inside a BaseFlowPage whose next action is this
 * page's Next method. The radios are plain HTML inputs sharing one group name, so the chosen value
 * is read from the browser with the getRadioValue JavaScript function instead of through Blazor
 * binding. Next writes the parsed FeedbackType into ViewModel.Model.Type, or leaves it as
 * FeedbackType.None when nothing is checked, and then runs the view model's NextCommand. On
 * initialization the page copies the model's current type into selectedType and logs it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Feedback
{
    /// <summary>
    /// Maps "/feedback/selection" to this page inside MenuLayout.
    /// </summary>
    [Route("/feedback/selection")]
    [Layout(typeof(MenuLayout))]
    public class FeedbackSelectionPage : ViewModelComponent<FeedbackSelectionViewModel>
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            // The flow page's next action goes through Next, which stores the chosen type in the
            // model before the view model's own NextCommand runs.
            __builder.AddAttribute(2, "NextCommand", (System.Func<System.Threading.Tasks.Task>)(Next));
            // Turns off the flow page's sign-in help message.
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The fieldset groups the three options, and its legend supplies the question text
                // as the group's caption.
                __builder2.OpenElement(5, "fieldset");
                __builder2.AddAttribute(6, "b-d3f98helby");
                __builder2.OpenElement(7, "legend");
                __builder2.AddAttribute(8, "class", "font-title-3 center-text");
                __builder2.AddAttribute(9, "b-d3f98helby");
                __builder2.AddContent(10, Fusion.MobileHealthFund.Core.Resources.WhatIsYourFeedback);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(11, "\n\n        ");
                __builder2.OpenElement(12, "div");
                __builder2.AddAttribute(13, "class", " justify-content-center radio-list-container");
                __builder2.AddAttribute(14, "b-d3f98helby");
                // Each option is a hidden radio followed by a label whose for matches the radio's
                // id, so clicking the label's icon or text checks the radio. The shared name
                // radioFeedbackType makes the three options mutually exclusive.
                __builder2.OpenElement(15, "input");
                __builder2.AddAttribute(16, "type", "radio");
                __builder2.AddAttribute(17, "name", "radioFeedbackType");
                __builder2.AddAttribute(18, "class", "form-check-input visuallyhidden");
                __builder2.AddAttribute(19, "id", "feature-suggestion");
                // The enum member is written out as its name, here Suggestion, which is the text
                // Next later parses back with Enum.Parse. Both sides stay in step as long as they
                // use the same FeedbackType members.
                __builder2.AddAttribute(20, "Value", (object)Fusion.MobileHealthFund.Core.Models.FeedbackType.Suggestion);
                __builder2.AddAttribute(21, "b-d3f98helby");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(22, "\n            ");
                __builder2.OpenElement(23, "label");
                __builder2.AddAttribute(24, "class", "font-subheadline");
                __builder2.AddAttribute(25, "for", "feature-suggestion");
                __builder2.AddAttribute(26, "b-d3f98helby");
                __builder2.OpenComponent<MobileHealthFund.Web.Components.SvgImage>(27);
                __builder2.AddAttribute(28, "Id", (object)"button_icon_feedback_suggestion");
                __builder2.AddAttribute(29, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(40));
                __builder2.AddAttribute(30, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(40));
                __builder2.AddAttribute(31, "ClassName", (object)"horizontal-center");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(32, "\n                ");
                __builder2.OpenElement(33, "span");
                __builder2.AddAttribute(34, "class", "button-text");
                __builder2.AddAttribute(35, "b-d3f98helby");
                __builder2.AddContent(36, Fusion.MobileHealthFund.Core.Resources.FeatureSuggestion);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(37, "\n\n            ");
                __builder2.OpenElement(38, "input");
                __builder2.AddAttribute(39, "type", "radio");
                __builder2.AddAttribute(40, "name", "radioFeedbackType");
                __builder2.AddAttribute(41, "class", "form-check-input visuallyhidden");
                __builder2.AddAttribute(42, "id", "something-not-working");
                // This radio carries BugReport, matching the "something not working" wording of
                // its label.
                __builder2.AddAttribute(43, "Value", (object)Fusion.MobileHealthFund.Core.Models.FeedbackType.BugReport);
                __builder2.AddAttribute(44, "b-d3f98helby");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(45, "\n            ");
                __builder2.OpenElement(46, "label");
                __builder2.AddAttribute(47, "class", "font-subheadline");
                __builder2.AddAttribute(48, "for", "something-not-working");
                __builder2.AddAttribute(49, "b-d3f98helby");
                __builder2.OpenComponent<MobileHealthFund.Web.Components.SvgImage>(50);
                __builder2.AddAttribute(51, "Id", (object)"button_icon_feedback_bug");
                __builder2.AddAttribute(52, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(40));
                __builder2.AddAttribute(53, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(40));
                __builder2.AddAttribute(54, "ClassName", (object)"horizontal-center");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(55, "\n                ");
                __builder2.OpenElement(56, "span");
                __builder2.AddAttribute(57, "class", "button-text");
                __builder2.AddAttribute(58, "b-d3f98helby");
                __builder2.AddContent(59, Fusion.MobileHealthFund.Core.Resources.SomethingNotWorking);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(60, "\n\n            ");
                __builder2.OpenElement(61, "input");
                __builder2.AddAttribute(62, "type", "radio");
                __builder2.AddAttribute(63, "name", "radioFeedbackType");
                __builder2.AddAttribute(64, "class", "form-check-input visuallyhidden");
                __builder2.AddAttribute(65, "id", "general-feedback");
                // This radio carries General for the general-feedback option.
                __builder2.AddAttribute(66, "Value", (object)Fusion.MobileHealthFund.Core.Models.FeedbackType.General);
                __builder2.AddAttribute(67, "b-d3f98helby");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(68, "\n            ");
                __builder2.OpenElement(69, "label");
                __builder2.AddAttribute(70, "class", "font-subheadline");
                __builder2.AddAttribute(71, "for", "general-feedback");
                __builder2.AddAttribute(72, "b-d3f98helby");
                __builder2.OpenComponent<MobileHealthFund.Web.Components.SvgImage>(73);
                __builder2.AddAttribute(74, "Id", (object)"button_icon_feedback_general");
                __builder2.AddAttribute(75, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(40));
                __builder2.AddAttribute(76, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(40));
                __builder2.AddAttribute(77, "ClassName", (object)"horizontal-center");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(78, "\n                ");
                __builder2.OpenElement(79, "span");
                __builder2.AddAttribute(80, "class", "button-text");
                __builder2.AddAttribute(81, "b-d3f98helby");
                __builder2.AddContent(82, Fusion.MobileHealthFund.Core.Resources.GeneralFeedback);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }
        /// <summary>
        /// Holds the type last read from the model or from the radios; OnInitializedAsync and Next
        /// both assign it.
        /// </summary>
        private FeedbackType selectedType { get; set; }

        /// <summary>
        /// Base initialization runs first, and only then is ViewModel.Model read. The stored type
        /// is written to the console and copied into selectedType.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            Console.WriteLine(ViewModel.Model.Type);
            selectedType = ViewModel.Model.Type;
        }

        private async Task Next()
        {
            // Resetting to None first means that when no radio is checked, NextCommand sees None
            // rather than a type left over from an earlier pass through this page.
            ViewModel.Model.Type = FeedbackType.None;
            // Queries the radio group by its shared name; only a null result counts as "nothing
            // chosen".
            var selectedValue = await JS.InvokeAsync<string>("getRadioValue", "radioFeedbackType");
            if (selectedValue != null)
            {
                // Maps the returned name back to the enum, so "BugReport" gives
                // FeedbackType.BugReport. Enum.Parse is case-sensitive and throws
                // ArgumentException for text that names no member, which ends Next before
                // NextCommand runs.
                selectedType = (FeedbackType)Enum.Parse(typeof(FeedbackType), selectedValue);
                ViewModel.Model.Type = selectedType;
            }

            // NextCommand runs whether or not a type was chosen; this page does not stop on None.
            await ViewModel.NextCommand.ExecuteAsync(null);
        }
    }

}
