using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's call that records a card payment the gateway approved.</summary>
    public interface IPaymentApi
    {
        [Post("/api/payments")]
        Task<PaymentResult> RecordPayment([Body] PaymentRecord record, CancellationToken cancellationToken);
    }

    /// <summary>A card charge, as the payment gateway takes it.</summary>
    public record CardPaymentRequest(string MerchantReference, decimal Amount, string CardHolderName, string CardNumber, string ExpiryDate, string Cvv);

    /// <summary>The gateway's answer: approved with a receipt, or declined with its reason.</summary>
    public class CardPaymentResult
    {
        public bool Approved { get; set; }

        public string ReceiptNumber { get; set; }

        public string ResponseText { get; set; }
    }

    /// <summary>An approved charge for the fund to apply, and where to send its receipt.</summary>
    public record PaymentRecord(string ReceiptNumber, decimal Amount, DateTime DatePaidTo, string EmailReceiptTo, string SmsReceiptTo);

    /// <summary>The payment as the fund applied it.</summary>
    public class PaymentResult
    {
        public string ReceiptNumber { get; set; }

        public DateTime DatePaidTo { get; set; }
    }
}
