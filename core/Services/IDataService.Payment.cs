using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>Asks the payment gateway to charge the card; a declined charge is an answer, not a failure.</summary>
        Task<CardPaymentResult> ChargeCard(CardPaymentRequest request, CancellationToken cancellationToken);

        /// <summary>Has the fund apply a charge the gateway approved to the membership's paid-to date.</summary>
        Task<PaymentResult> RecordPayment(PaymentRecord record, CancellationToken cancellationToken);
    }
}
