/*
 * Renders the pay-by-amount step of the payment flow inside BaseFlowPage: one TextField for the
 * amount, then either the view model's maximum-months message or the resulting paid-to date, then
 * the current paid information. The view model is the single source of state. The page reads its
 * error text, amount, NewPaidTo and messages on every render and writes typed input back to it.
 * Moving on is left to the view model's NextCommand.
 */
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using Resources = Fusion.MobileHealthFund.Core.Resources;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Pages.Payment
{
    [Route("/payment/amount"), Layout(typeof(MenuLayout))]
    public class PaymentAmountPage : ViewModelComponent<PaymentAmountViewModel>
    {
        public PaymentAmountPage()
        { }

        /// <summary>
        /// Each builder call's sequence number marks a fixed source position that Blazor's diffing
        /// uses to match frames across renders. The numbers must stay constant and rise in code
        /// order, and each Open call needs a matching Close.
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
                // The valueless b- attribute is the scoped-CSS marker for this component's
                // isolated stylesheet. Each element in this file carries the same one.
                content.AddAttribute(7, "b-iddw8z534k");

                content.OpenComponent<TextField>(8);
                content.AddAttribute(9, "ErrorText", ViewModel.PaymentAmountErrorMessage);
                // The error state follows the message text. A null, empty or whitespace-only
                // message shows no error.
                content.AddAttribute(10, "IsError", !string.IsNullOrWhiteSpace(ViewModel.PaymentAmountErrorMessage));
                content.AddAttribute(11, "IsPayment", true);
                // Typed changes to the amount go through PaymentAmountChangedHandler, which normalises the dollar
                // sign and recalculates the paid-to date.
                content.AddAttribute(12, "PaymentAmountChanged", EventCallback.Factory.Create<string>(this, PaymentAmountChangedHandler));
                content.AddAttribute(13, "Value", ViewModel.PaymentAmount);
                // ValueChanged stores the raw text as typed. PaymentAmountChanged may then
                // overwrite it with the normalised form.
                content.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.PaymentAmount = value;
                }));
                content.CloseComponent();

                // "-" stands in for the date until the view model has computed NewPaidTo.
                string newPaidTo = "-";
                if (ViewModel.NewPaidTo.HasValue)
                {
                    newPaidTo = ViewModel.NewPaidTo.Value.ToString(Resources.PayToDateFormat);
                }

                // A non-empty maximum-months message replaces the whole paid-to date block. In
                // that case the formatted newPaidTo is computed but not shown.
                if (!string.IsNullOrEmpty(ViewModel.MaximumMonthsMessage))
                {
                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "id", "MaximumMonthsMessage");
                    content.AddAttribute(17, "class", "font-subheadline center");
                    content.AddAttribute(18, "b-iddw8z534k");
                    content.AddContent(19, ViewModel.MaximumMonthsMessage);
                    content.CloseElement();
                }
                else
                {
                    content.OpenElement(20, "div");
                    content.AddAttribute(21, "id", "NewPaidDate");
                    content.AddAttribute(22, "class", "font-title-2 center");
                    content.AddAttribute(23, "b-iddw8z534k");
                    content.AddContent(24, Resources.YourNewPaidToDateWillBe);
                    content.CloseElement();

                    content.OpenElement(25, "div");
                    content.AddAttribute(26, "class", "font-title-2 center");
                    content.AddAttribute(27, "b-iddw8z534k");
                    content.AddContent(28, newPaidTo);
                    content.CloseElement();
                }

                content.OpenElement(29, "div");
                content.AddAttribute(30, "id", "CurrentPaidInfoText");
                content.AddAttribute(31, "class", "font-subheadline center");
                content.AddAttribute(32, "b-iddw8z534k");
                content.AddContent(33, ViewModel.Model.CurrentPaidInfoText);
                content.CloseElement();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }

        /// <summary>
        /// Produces a text with exactly one leading dollar sign. Every "$" in the input is removed
        /// first and one is prefixed. For example, "12" and "$$12" both become "$12", "1$2" becomes
        /// "$12", "$" stays "$", and null or "" becomes an empty string.
        /// </summary>
        private void PaymentAmountChangedHandler(string amountText)
        {
            string amount = string.Empty;
            if (!string.IsNullOrEmpty(amountText) || amountText == "$")
            {
                amount = "$" + amountText.Replace("$", "");
            }
            ViewModel.PaymentAmount = amount;
            // The command starts only after PaymentAmount holds the normalised text. It is not
            // awaited, so the handler returns while the command may still be running.
            ViewModel.CalculatePaidToDateCommand.ExecuteAsync();
        }
    }
}
