/*
 * Collects the family cover start date through a calendar-style TextField and writes every change
 * straight into ViewModel.FamilyCoverDetails.CoverStartDate. The BaseContentPage Next button calls
 * Next, which runs the view model's NextCommand. The field's error text comes from the view model.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{
    [Route("/dependant/FamilyCoverDate")]
    public class DependantFamilyCoverDatePage : ViewModelComponent<DependantFamilyCoverDateViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "NextBtnText", Resources.Next);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Next));
            builder.AddAttribute(4, "ChildContent", new RenderFragment(BuildContent));
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TextField>(5);
            builder.AddAttribute(6, "Label", Resources.CoverStartDate);
            builder.AddAttribute(7, "EntryIconType", EntryIconType.Calendar);
            // Recomputed on every render from the UTC clock, not the local one, so the earliest
            // date allowed is today's date in UTC.
            builder.AddAttribute(8, "MinDate", (DateTime?)DateTime.UtcNow.Date);
            builder.AddAttribute(9, "ErrorText", ViewModel.CoverStartDateErrorText);
            builder.AddAttribute(10, "DateValue", ViewModel.FamilyCoverDetails.CoverStartDate);
            // The callback assigns whatever the field reports, including null, with no checks of
            // its own. A cleared field therefore sets CoverStartDate to null.
            builder.AddAttribute(11, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value =>
            {
                ViewModel.FamilyCoverDetails.CoverStartDate = value;
            }));
            builder.CloseComponent();
        }

        private async Task Next()
        {
            // The command is run with no parameter; it reads the date already stored on
            // FamilyCoverDetails.
            await ViewModel.NextCommand.ExecuteAsync(null);
        }
    }
}
