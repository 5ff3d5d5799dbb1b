/*
 * Renders a horizontal, accessible progress stepper as an ordered list. Steps before the 1-based
 * CurrentStep are marked completed, CurrentStep is current, and later steps are incomplete. A
 * hidden span holds the overall progress summary and labels the list through aria-labelledby, and
 * each item has its own hidden label span. A completed step shows the done_small SVG that
 * AssetHelper resolves, and any other step shows its number. Each step except the last also gets a
 * connector line.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Shared
{
    public class StepBarHorizontal : ComponentBase
    {
        [Parameter]
        public int CurrentStep { get; set; }

        [Parameter]
        public string[] Steps { get; set; } = default!;

        [Inject]
        public AssetHelper AssetHelper { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // CurrentStep must lie in 1..Steps.Length, because Steps[CurrentStep - 1] throws
            // IndexOutOfRangeException for 0 or for a value past the end. For example, with Steps
            // ["Details","Payment","Confirm"] and CurrentStep 2, the summary reads "Progress,
            // Payment, Step 2 of 3": step 1 is completed, step 2 is current and step 3 is
            // incomplete.
            int stepCount = Steps.Length;

            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "id", "sr-progress-hoz");
            builder.AddAttribute(2, "hidden");
            builder.AddContent(3, $"Progress, {Steps[CurrentStep - 1]}, Step {CurrentStep} of {stepCount}");
            builder.CloseElement();

            builder.OpenElement(4, "ol");
            builder.AddAttribute(5, "id", "stepper-hoz");
            builder.AddAttribute(6, "aria-labelledby", "sr-progress-hoz");

            // The sequence numbers inside the loop are fixed literals (7 to 31), so every
            // iteration reuses them and the renderer matches list items by position when diffing.
            for (int step = 1; step <= stepCount; step++)
            {
                bool isCurrent = step == CurrentStep;
                bool isCompleted = step < CurrentStep;
                string labelId = $"step-{step}";
                string status = isCurrent ? "current" : isCompleted ? "completed" : "incomplete";
                string roundState = isCurrent ? "current" : isCompleted ? "completed" : "";

                builder.OpenElement(7, "li");
                builder.AddAttribute(8, "aria-labelledby", labelId);
                // Because a bool value is passed, a non-current item has no aria-current attribute
                // at all, and only the current item carries it.
                builder.AddAttribute(9, "aria-current", isCurrent);

                builder.OpenElement(10, "span");
                builder.AddAttribute(11, "id", labelId);
                builder.AddAttribute(12, "hidden");
                builder.AddContent(13, $"Step {step} of {stepCount}, {Steps[step - 1]}, {status}");
                builder.CloseElement();

                // Inside each li the connector is emitted before the round. It gets line-active
                // when its step is completed, so with CurrentStep 3 the lines of steps 1 and 2 are
                // active.
                if (step != stepCount)
                {
                    builder.OpenElement(14, "div");
                    builder.AddAttribute(15, "class", "line " + (isCompleted ? "line-active" : ""));
                    builder.CloseElement();
                }

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "aria-labelledby", labelId);
                builder.AddAttribute(18, "class", "round font-body-semibold " + roundState);

                if (isCompleted)
                {
                    builder.OpenElement(19, "img");
                    builder.AddAttribute(20, "aria-hidden", "true");
                    builder.AddAttribute(21, "height", "20");
                    builder.AddAttribute(22, "width", "20");
                    builder.AddAttribute(23, "src", AssetHelper.GetSvgPath("done_small"));
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(24, "span");
                    builder.AddAttribute(25, "aria-hidden", "true");
                    builder.AddContent(26, step);
                    builder.CloseElement();
                }

                builder.CloseElement();

                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "aria-hidden", "true");
                builder.AddAttribute(29, "class", "step-text " + (isCurrent ? "font-subheadline-semibold" : "font-subheadline"));
                builder.OpenElement(30, "span");
                builder.AddContent(31, Steps[step - 1]);
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
