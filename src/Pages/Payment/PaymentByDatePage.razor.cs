/*
 * Renders the pay-to-a-date step of the payment flow: a calendar TextField bound to the view
 * model's EnteredDate, then the amount due for that date and the current paid information. The
 * picker is bounded between the plan's current paid-to date and the date carried by
 * MaximumPaymentAmount. The page only stores the picked date and reads Amount and the error
 * message back from the view model on each render. Next hands control to the view model's
 * NextCommand.
 */
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.Models;
using Resources = Fusion.MobileHealthFund.Core.Resources;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Pages.Payment
{
    [Route("/payment/bydate"), Layout(typeof(MenuLayout))]
    public class PaymentByDatePage : ViewModelComponent<PaymentByDateViewModel>
    {
        public PaymentByDatePage()
        { }

        /// <summary>
        /// Sequence numbers only need to be unique and rising in code order, so the gaps (21, 26)
        /// are harmless. Existing numbers must not be reused or reordered.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
            builder.AddAttribute(3, "OverrideTitle", Resources.MakeAPayment);
            builder.AddAttribute(4, "ShowSignInHelpMessage", false);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(6, "div");
                content.AddAttribute(7, "b-ssjg8ix0c3");

                content.OpenComponent<TextField>(8);
                // The null-conditional access passes a null bound when Plan or
                // MaximumPaymentAmount is missing, leaving that end of the range open.
                content.AddAttribute(9, "MinDate", (DateTime?)ViewModel.Model.Plan?.DatePaidTo);
                content.AddAttribute(10, "MaxDate", (DateTime?)ViewModel.Model.MaximumPaymentAmount?.Date);
                content.AddAttribute(11, "ErrorText", ViewModel.PaymentByDateErrorMessage);
                content.AddAttribute(12, "IsError", !string.IsNullOrWhiteSpace(ViewModel.PaymentByDateErrorMessage));
                content.AddAttribute(13, "EntryIconType", EntryIconType.Calendar);
                content.AddAttribute(14, "DateValue", ViewModel.EnteredDate);
                // Only the date is stored here. Amount, shown below, is whatever the view model
                // holds when the page next renders.
                content.AddAttribute(15, "DateValueChanged", EventCallback.Factory.Create<DateTime?>(this, value =>
                {
                    ViewModel.EnteredDate = value;
                }));
                content.CloseComponent();

                // "-" is shown until the view model supplies an amount.
                string amount = "-";
                if (ViewModel.Amount.HasValue)
                {
                    // The value's default ToString is used, so no currency formatting or rounding
                    // happens here. Only a "$" is prefixed.
                    amount = "$" + ViewModel.Amount.ToString();
                }

                content.OpenElement(16, "div");
                content.AddAttribute(17, "id", "NewPaidDate");
                content.AddAttribute(18, "class", "font-title-2 center");
                content.AddAttribute(19, "b-ssjg8ix0c3");
                content.AddContent(20, Resources.TheAmountForThisDateWillBe);
                content.CloseElement();

                content.OpenElement(22, "div");
                content.AddAttribute(23, "class", "font-title-2 center");
                content.AddAttribute(24, "b-ssjg8ix0c3");
                content.AddContent(25, amount);
                content.CloseElement();

                content.OpenElement(27, "div");
                content.AddAttribute(28, "id", "CurrentPaidInfoText");
                content.AddAttribute(29, "class", "font-subheadline center");
                content.AddAttribute(30, "b-ssjg8ix0c3");
                // Model is dereferenced without a null check, so it must be set before the page
                // renders.
                content.AddContent(31, ViewModel.Model.CurrentPaidInfoText);
                content.CloseElement();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
