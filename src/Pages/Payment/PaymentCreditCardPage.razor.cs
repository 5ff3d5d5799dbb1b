/*
 * Renders the card-details step of the payment flow. It shows an optional declaration, then four
 * TextFields for holder name, card number, expiry date and CVV. Each field is bound two-way to its
 * own view model property and shows that property's error message, so all validation results come
 * from the view model rather than this page. Expiry and CVV are grouped in a shared container,
 * each in its own wrapper div. Next hands control to the view model's NextCommand, which is where
 * entered values are acted on.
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
    [Route("/payment/creditcard"), Layout(typeof(MenuLayout))]
    public class PaymentCreditCardPage : ViewModelComponent<PaymentCreditCardViewModel>
    {
        public PaymentCreditCardPage()
        { }

        /// <summary>
        /// Sequence numbers identify source positions for Blazor's diffing. They must stay unique
        /// and rising in code order; the gaps (18, 27, 41) do no harm.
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
                content.AddAttribute(7, "b-gp5r79o2ui");

                // The declaration block is emitted only when the resource text has non-whitespace
                // content, so an empty resource drops the element entirely.
                if (!string.IsNullOrWhiteSpace(Resources.PaymentCreditCardDeclaration))
                {
                    content.OpenElement(8, "div");
                    content.AddAttribute(9, "class", "subheadline text-field-group");
                    content.AddAttribute(10, "b-gp5r79o2ui");
                    content.AddContent(11, Resources.PaymentCreditCardDeclaration);
                    content.CloseElement();
                }

                content.OpenComponent<TextField>(12);
                content.AddAttribute(13, "Label", Resources.CardHolderName);
                content.AddAttribute(14, "ErrorText", ViewModel.CreditCardHolderNameErrorMessage);
                // Each IsError flag is derived from its message, so a null or whitespace message
                // means no error for that field.
                content.AddAttribute(15, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardHolderNameErrorMessage));
                content.AddAttribute(16, "Value", ViewModel.CreditCardHolderName);
                content.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.CreditCardHolderName = value;
                }));
                content.CloseComponent();

                content.OpenComponent<TextField>(19);
                content.AddAttribute(20, "Label", Resources.CreditCardNumber);
                // The mask is handed to TextField. Its four groups of four placeholders describe a
                // 16-digit number split by spaces.
                content.AddAttribute(21, "Mask", "#### #### #### ####");
                content.AddAttribute(22, "ErrorText", ViewModel.CreditCardNumberErrorMessage);
                // The field's icon follows ViewModel.CreditCardType, so it changes on the next
                // render after the view model updates that value.
                content.AddAttribute(23, "EntryIconType", ViewModel.CreditCardType);
                content.AddAttribute(24, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardNumberErrorMessage));
                content.AddAttribute(25, "Value", ViewModel.CreditCardNumber);
                content.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.CreditCardNumber = value;
                }));
                content.CloseComponent();

                // The container wraps the expiry and CVV fields, each inside its own div with
                // class "w".
                content.OpenElement(28, "div");
                content.AddAttribute(29, "class", "payment__creditcard-container");
                content.AddAttribute(30, "b-gp5r79o2ui");

                content.OpenElement(31, "div");
                content.AddAttribute(32, "class", "w");
                content.AddAttribute(33, "b-gp5r79o2ui");
                content.OpenComponent<TextField>(34);
                content.AddAttribute(35, "Label", Resources.CreditCardExpiryDate);
                // This mask gives two placeholders, a slash, then two more.
                content.AddAttribute(36, "Mask", "##/##");
                content.AddAttribute(37, "ErrorText", ViewModel.CreditCardExpiryDateErrorMessage);
                content.AddAttribute(38, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardExpiryDateErrorMessage));
                content.AddAttribute(39, "Value", ViewModel.CreditCardExpiryDate);
                content.AddAttribute(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.CreditCardExpiryDate = value;
                }));
                content.CloseComponent();
                // The component is closed before its wrapper div. Reversing these calls would
                // corrupt the frame nesting.
                content.CloseElement();

                content.OpenElement(42, "div");
                content.AddAttribute(43, "class", "w");
                content.AddAttribute(44, "b-gp5r79o2ui");
                content.OpenComponent<TextField>(45);
                content.AddAttribute(46, "Label", Resources.CreditCardCvv);
                content.AddAttribute(47, "ErrorText", ViewModel.CreditCardCvvErrorMessage);
                content.AddAttribute(48, "IsError", !string.IsNullOrWhiteSpace(ViewModel.CreditCardCvvErrorMessage));
                content.AddAttribute(49, "Value", ViewModel.CreditCardCvv);
                content.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.CreditCardCvv = value;
                }));
                content.CloseComponent();
                content.CloseElement();

                // Closes the expiry/CVV container, and the next call closes the outer div.
                // Together they balance the two Open calls made for those elements.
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
