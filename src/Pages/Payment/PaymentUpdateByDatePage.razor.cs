/*
 * Renders a payment page where the user picks a new paid-to date and sees the amount it would
 * cost. BuildRenderTree wraps the content in BaseContentPage, passing along the view model and
 * Update as the update callback. RenderContent draws a date field, then the amount and the current
 * paid info. A date change only writes to ViewModel.EnteredDate, and the amount and error text are
 * read back from the view model on each render.
 */
using System;
using System.Threading.Tasks;

using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.Payment
{
    [Route("/payment/updatebydate")]
    [Layout(typeof(MenuLayout))]
    public class PaymentUpdateByDatePage : ViewModelComponent<PaymentUpdateByDateViewModel>
    {
        /// <summary>
        /// Added to every element this component emits, so that styles scoped to this page match
        /// them; it isn't passed to TextField.
        /// </summary>
        private const string ScopeAttribute = "b-nouo3qlltt";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            // Passed as a delegate, so BaseContentPage decides when the view model's update
            // command runs.
            builder.AddAttribute(2, "UpdateFunction", new Func<Task>(Update));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderContent);
            builder.CloseComponent();
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            // Sequence numbers start again at 0 because this fragment has its own builder; each
            // call site must keep its number fixed so render diffing can match elements.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, ScopeAttribute);

            builder.OpenComponent<TextField>(2);
            // The null-conditional access passes null instead of throwing when Plan or
            // MaximumPaymentAmount is missing.
            builder.AddAttribute(3, "MinDate", ViewModel.Model.Plan?.DatePaidTo);
            builder.AddAttribute(4, "MaxDate", ViewModel.Model.MaximumPaymentAmount?.Date);
            builder.AddAttribute(5, "ErrorText", ViewModel.PaymentByDateErrorMessage);
            // A null, empty or whitespace-only message clears the error state.
            builder.AddAttribute(6, "IsError", !string.IsNullOrWhiteSpace(ViewModel.PaymentByDateErrorMessage));
            builder.AddAttribute(7, "EntryIconType", EntryIconType.Calendar);
            builder.AddAttribute(8, "DateValue", ViewModel.EnteredDate);
            builder.AddAttribute(9, "DateValueChanged",
                EventCallback.Factory.Create<DateTime?>(this, value => ViewModel.EnteredDate = value));
            builder.CloseComponent();

            // Shows "-" until Amount has a value; with a value, it uses the value's default
            // ToString after "$", with no currency formatting.
            var amountText = "-";
            if (ViewModel.Amount.HasValue)
            {
                amountText = "$" + ViewModel.Amount.ToString();
            }

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "id", "NewPaidDate");
            builder.AddAttribute(12, "class", "font-title-2 center");
            builder.AddAttribute(13, ScopeAttribute);
            builder.AddContent(14, Fusion.MobileHealthFund.Core.Resources.TheAmountForThisDateWillBe);
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "font-title-2 center");
            builder.AddAttribute(17, ScopeAttribute);
            builder.AddContent(18, amountText);
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "id", "CurrentPaidInfoText");
            builder.AddAttribute(21, "class", "font-subheadline center");
            builder.AddAttribute(22, ScopeAttribute);
            builder.AddContent(23, ViewModel.Model.CurrentPaidInfoText);
            builder.CloseElement();

            builder.CloseElement();
        }

        private async Task Update()
        {
            // Awaited, so the returned task finishes only after the command does.
            await ViewModel.UpdateCommand.ExecuteAsync();
        }
    }
}
