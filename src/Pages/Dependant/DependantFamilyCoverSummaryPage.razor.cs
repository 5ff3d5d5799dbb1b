/*
 * Shows a read-only summary of a requested family cover inside BaseContentPage: the policy holder,
 * product, membership class and start date. A request-cover button is wired to Submit, which runs
 * SubmitCommand. The start-date row carries a calendar icon whose function runs
 * UpdateCoverStartDateCommand. The page holds no state of its own and reads every value from the
 * view model on each render.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{

    [Route("/dependant/FamilyCoverSummary")]
    public class DependantFamilyCoverSummaryPage : ViewModelComponent<DependantFamilyCoverSummaryViewModel> 
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextBtnText", Resources.RequestCover);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Submit));
            builder.AddAttribute(4, "AddTopMargin", true);
            builder.AddAttribute(5, "AddBottomMargin", true);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(7, "div");
                content.AddAttribute(8, "class", "review-image-div");
                content.AddAttribute(9, "b-kyul0zjo9p");
                content.OpenComponent<Animation>(10);
                content.AddAttribute(11, "Autoplay", true);
                content.AddAttribute(12, "Delay", (object)200);
                content.AddAttribute(13, "AnimationName", "review");
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(15, "\n\n    ");
                content.OpenComponent<CustomLabel>(16);
                content.AddAttribute(17, "Label", Resources.PolicyHolder);
                // PolicyHolder may be null; in that case the label gets a null value instead of
                // the render failing.
                content.AddAttribute(18, "Value", ViewModel.PolicyHolder?.FullName);
                content.CloseComponent();
                content.AddMarkupContent(19, "\n    ");
                content.OpenComponent<CustomLabel>(20);
                content.AddAttribute(21, "Label", Resources.ProductName);
                // Unlike the policy holder, this chain has no null checks. FamilyCoverDetails,
                // Plan, ProductRate and Product must all be set before the page renders, or
                // rendering throws a NullReferenceException.
                content.AddAttribute(22, "Value", ViewModel.FamilyCoverDetails.Plan.ProductRate.Product.Name);
                content.CloseComponent();
                content.AddMarkupContent(23, "\n    ");
                content.OpenComponent<CustomLabel>(24);
                content.AddAttribute(25, "Label", Resources.MembershipClass);
                content.AddAttribute(26, "Value", ViewModel.MembershipClass);
                content.CloseComponent();
                content.AddMarkupContent(27, "\n    ");
                content.OpenComponent<CustomLabel>(28);
                content.AddAttribute(29, "Label", Resources.CoverStartDate);
                // The start date is shown as the preformatted string from the cover details and
                // can only be changed through the command wired below.
                content.AddAttribute(30, "Value", ViewModel.FamilyCoverDetails.CoverStartDateString);
                content.AddAttribute(31, "EntryIconType", EntryIconType.Calendar);
                content.AddAttribute(32, "Function", new Func<Task>(async () =>
                {
                    await ViewModel.UpdateCoverStartDateCommand.ExecuteAsync(null);
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps the command so the button receives a Func&lt;Task&gt;; null is passed as the
        /// command parameter.
        /// </summary>
        private async Task Submit()
        {
            await ViewModel.SubmitCommand.ExecuteAsync(null);
        }
    }
}
