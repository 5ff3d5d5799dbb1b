/*
 * Supplies the payment screens' wording as get-only properties on the shared Resources class.
 * Several values are composite format strings: string.Format fills their numbered placeholders in
 * order. One value holds an HTML fragment instead of plain text.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts only the payment view models show.</summary>
    public static partial class Resources
    {
        public static string CardHolderNameRequired { get; } = "Please enter the name on the card.";
        public static string CreditCardCvvInvalid { get; } = "Please enter the 3-digit CVV from the back of the card.";
        public static string CreditCardExpired { get; } = "This card has expired.";
        public static string PaymentAmountRequired { get; } = "Please enter an amount in dollars and cents.";
        /// <summary>
        /// In "${0}" the dollar sign is literal text and {0} takes the amount, so "1,250.00" gives
        /// "The most you can pay is $1,250.00."; an amount already formatted with a $ would show
        /// two.
        /// </summary>
        public static string PaymentAmountTooLarge { get; } = "The most you can pay is ${0}.";
        public static string PaymentAmountTooSmall { get; } = "Please pay at least ${0}, one day's premium.";
        /// <summary>
        /// Needs two arguments in this order: {0} is the paid-to date and {1} is the premium.
        /// string.Format throws FormatException if only one is passed.
        /// </summary>
        public static string PaymentCurrentPaidInfo { get; } = "Your membership is paid to {0}. Your premium is {1}.";
        public static string PaymentDateRequired { get; } = "Please choose the date to pay up to.";
        public static string PaymentDateTooEarly { get; } = "Please choose a date after {0}.";
        public static string PaymentDateTooLate { get; } = "You can pay up to {0}.";
        public static string PaymentDeclined { get; } = "Your payment was declined.";
        public static string PaymentIntroDescription { get; } = "Your membership is paid to {0}. How would you like to pay?";
        public static string PaymentIntroPaidInAdvance { get; } = "Your membership is paid to {0}, as far ahead as you can pay.";
        /// <summary>
        /// Needs three arguments: the number of months, the amount and the paid-to date. For 6 and
        /// "900.00" the middle sentence reads "The most you can pay is $900.00".
        /// </summary>
        public static string PaymentMaximumMonthsMessage { get; } = "You can pay up to {0} months ahead. The most you can pay is ${1}, which pays to {2}.";
        public static string PaymentReceiptEmailInvalid { get; } = "Please enter a valid email address for your receipt.";
        public static string PaymentReceiptMobileInvalid { get; } = "Please enter a valid mobile number for your receipt.";
        public static string PaymentStepHowToPay { get; } = "How to pay";
        public static string PaymentReceiptText { get; } = "Your receipt number is {0}.";
        /// <summary>
        /// Holds HTML markup, so it needs a view that renders HTML; a plain text label would show
        /// the &lt;p&gt; tags literally.
        /// </summary>
        public static string PaymentTermsHtml { get; } = "<p>Your card is charged now, in Australian dollars, by our payment provider. The payment is applied to your premiums and moves your paid-to date forward.</p>";
        public static string PaymentTermsRequired { get; } = "Please agree to the terms to make this payment.";
    }
}
