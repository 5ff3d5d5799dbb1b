/*
 * Renders the first step of the payment flow. When AllowImmediatePayments is true, it offers two
 * visually hidden radio buttons: pay an amount (value "0") or choose a new paid-to date (value
 * "1"). Otherwise it shows only the description, and the Next button is hidden. The radios are raw
 * markup not bound to the view model, so the choice exists only in the browser until Next reads
 * it. Next then runs AmountCommand or DateCommand, or sets ErrorText when no valid option is
 * selected.
 */
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.Models;
using Resources = Fusion.MobileHealthFund.Core.Resources;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Xamarin.Essentials;

namespace MobileHealthFund.Web.Pages.Payment
{
    [Route("/payment/intro"), Layout(typeof(MenuLayout))]
    public class PaymentIntroPage : ViewModelComponent<PaymentIntroViewModel>
    {
        public PaymentIntroPage()
        { }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            // Next is hidden exactly when the choice is not offered, so Next only runs when the
            // radios exist.
            builder.AddAttribute(4, "HideNextButton", !ViewModel.AllowImmediatePayments);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(6, "div");
                content.AddAttribute(7, "b-hcjqzzq65t");

                if (ViewModel.AllowImmediatePayments)
                {
                    content.OpenElement(8, "fieldset");
                    content.AddAttribute(9, "b-hcjqzzq65t");

                    content.OpenElement(10, "legend");
                    content.AddAttribute(11, "class", "font-title-3 center-text");
                    content.AddAttribute(12, "b-hcjqzzq65t");
                    // The description sits in the fieldset's legend here, but in an h3 in the else
                    // branch.
                    content.AddContent(13, ViewModel.PaymentIntroDescription);
                    content.CloseElement();

                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "class", " justify-content-center");
                    content.AddAttribute(17, "id", "paymentContainer");
                    content.AddAttribute(18, "b-hcjqzzq65t");

                    // The radio is emitted as fixed markup. Its name "radioPayment" and its Value
                    // "0" must stay in step with the argument and the comparisons in Next.
                    content.AddMarkupContent(19, "<input type=\"radio\" name=\"radioPayment\" class=\"form-check-input visuallyhidden\" id=\"rb_amount\" Value=\"0\" b-hcjqzzq65t>\n                    ");
                    // The label's for attribute targets rb_amount, so clicking its icon or text
                    // selects the hidden radio.
                    content.OpenElement(20, "label");
                    content.AddAttribute(21, "class", "font-subheadline");
                    content.AddAttribute(22, "for", "rb_amount");
                    content.AddAttribute(23, "b-hcjqzzq65t");
                    content.OpenComponent<SvgImage>(24);
                    content.AddAttribute(25, "Id", "button_icon_dollar");
                    content.AddAttribute(26, "Width", (int?)40);
                    content.AddAttribute(27, "Height", (int?)40);
                    content.AddAttribute(28, "ClassName", "horizontal-center");
                    content.CloseComponent();
                    content.OpenElement(30, "span");
                    content.AddAttribute(31, "class", "button-text");
                    content.AddAttribute(32, "b-hcjqzzq65t");
                    content.AddContent(33, Resources.EnterAmount);
                    content.CloseElement();
                    content.CloseElement();

                    // The second option mirrors the first with id rb_date and Value "1". It shares
                    // the group name, so only one of the two can be selected.
                    content.AddMarkupContent(34, "\n\n                    <input type=\"radio\" name=\"radioPayment\" class=\"form-check-input visuallyhidden\" id=\"rb_date\" Value=\"1\" b-hcjqzzq65t>\n                    ");
                    content.OpenElement(35, "label");
                    content.AddAttribute(36, "class", "font-subheadline");
                    content.AddAttribute(37, "for", "rb_date");
                    content.AddAttribute(38, "b-hcjqzzq65t");
                    content.OpenComponent<SvgImage>(39);
                    content.AddAttribute(40, "Id", "button_icon_calendar");
                    content.AddAttribute(41, "Width", (int?)40);
                    content.AddAttribute(42, "Height", (int?)40);
                    content.AddAttribute(43, "ClassName", "horizontal-center");
                    content.CloseComponent();
                    content.OpenElement(45, "span");
                    content.AddAttribute(46, "class", "button-text");
                    content.AddAttribute(47, "b-hcjqzzq65t");
                    content.AddContent(48, Resources.SelectNewPaidToDate);
                    content.CloseElement();
                    content.CloseElement();

                    content.CloseElement();
                    content.CloseElement();
                }
                else
                {
                    // Without immediate payments, only the description is shown, as a heading.
                    content.OpenElement(49, "h3");
                    content.AddAttribute(50, "class", "font-title-3 center-text margin-for-payment-description");
                    content.AddAttribute(51, "b-hcjqzzq65t");
                    content.AddContent(52, ViewModel.PaymentIntroDescription);
                    content.CloseElement();
                }

                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        private async Task Next()
        {
            // Asks getRadioValue for the selected value in the radioPayment group. The page keeps
            // no copy of the selection.
            var item = await JS.InvokeAsync<string>("getRadioValue", "radioPayment");
            // A null or empty result means nothing is selected. ErrorText is set and no command
            // runs, so the page stays put.
            if (string.IsNullOrEmpty(item))
            {
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
            else
            {
                // "0" leads to the amount step and "1" to the date step, matching the radios'
                // Value attributes.
                if (item == "0")
                {
                    await ViewModel.AmountCommand.ExecuteAsync();
                }
                else if (item == "1")
                {
                    await ViewModel.DateCommand.ExecuteAsync();
                }
                else
                {
                    // Any other value is treated the same as no selection.
                    ViewModel.ErrorText = Resources.PleaseSelectAnOption;
                }
            }
        }        
    }
}
