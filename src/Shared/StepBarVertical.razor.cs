/*
 * Renders the vertical form of the progress stepper from the same CurrentStep and Steps inputs.
 * Step status works the same way: earlier steps are completed, CurrentStep is current and later
 * steps are incomplete. Each item puts its round and step text side by side in a
 * step-round-container-div. A connector line, wrapped in an aria-hidden div, follows every item
 * except the last. Its hidden ids end in -vert, and its per-step screen-reader labels leave out
 * the "of N" total.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Shared
{
    public class StepBarVertical : ComponentBase
    {
        [Parameter]
        public int CurrentStep { get; set; }

        [Parameter]
        public string[] Steps { get; set; } = default!;

        [Inject]
        public AssetHelper AssetHelper { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            int stepCount = Steps.Length;

            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "id", "sr-progress-vert");
            builder.AddAttribute(2, "hidden");
            // This lookup requires CurrentStep between 1 and Steps.Length. Any other value makes
            // the indexer throw before the list is rendered.
            builder.AddContent(3, $"Progress, {Steps[CurrentStep - 1]}, Step {CurrentStep} of {stepCount}");
            builder.CloseElement();

            builder.OpenElement(4, "ol");
            builder.AddAttribute(5, "id", "stepper-vert");
            builder.AddAttribute(6, "class", "step-vertical-container-div");
            builder.AddAttribute(7, "aria-labelledby", "sr-progress-vert");

            // All children of an item reuse fixed sequence numbers 8 to 36 on each pass, so the
            // diff lines up items by their position in the loop.
            for (int step = 1; step <= stepCount; step++)
            {
                bool isCurrent = step == CurrentStep;
                bool isCompleted = step < CurrentStep;
                string labelId = $"step-{step}";
                string status = isCurrent ? "current" : isCompleted ? "completed" : "incomplete";
                // A step after the current one gets an empty round state, which leaves only the
                // base round classes on it. For example, with CurrentStep 2 the states come out as
                // "completed", "current" and "".
                string roundState = isCurrent ? "current" : isCompleted ? "completed" : "";

                builder.OpenElement(8, "li");
                builder.AddAttribute(9, "aria-labelledby", labelId);
                builder.AddAttribute(10, "aria-current", isCurrent);

                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "id", labelId);
                builder.AddAttribute(13, "hidden");
                // For the second of three steps named "Payment" while it is current, this label
                // reads "Step 2, Payment, current".
                builder.AddContent(14, $"Step {step}, {Steps[step - 1]}, {status}");
                builder.CloseElement();

                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "aria-labelledby", labelId);
                builder.AddAttribute(17, "class", "step-round-container-div");

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "round font-body-semibold " + roundState);

                if (isCompleted)
                {
                    builder.OpenElement(20, "img");
                    builder.AddAttribute(21, "aria-hidden", "true");
                    builder.AddAttribute(22, "height", "20");
                    builder.AddAttribute(23, "width", "20");
                    builder.AddAttribute(24, "src", AssetHelper.GetSvgPath("done_small"));
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(25, "span");
                    builder.AddAttribute(26, "aria-hidden", "true");
                    builder.AddContent(27, step);
                    builder.CloseElement();
                }

                builder.CloseElement();

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "aria-hidden", "true");
                builder.AddAttribute(30, "class", "step-text-div " + (isCurrent ? "font-body-semibold" : "font-body"));
                builder.AddContent(31, Steps[step - 1]);
                builder.CloseElement();

                builder.CloseElement();

                // Unlike the horizontal bar, this connector sits after the container, as a sibling
                // of it. It is active only when the step above it is completed.
                if (step != stepCount)
                {
                    builder.OpenElement(32, "div");
                    builder.AddAttribute(33, "aria-hidden", "true");
                    builder.AddAttribute(34, "class", "step-round-line-div");
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "line " + (isCompleted ? "line-active" : ""));
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
