using System.Net.Http.Json;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        /// <summary>The card payment gateway; its stand-in runs beside the member API's.</summary>
        private static string PaymentGatewayUrl => FundConfiguration.BaseApiUrl.TrimEnd('/') + "/gateway/payments";

        public async Task<CardPaymentResult> ChargeCard(CardPaymentRequest request, CancellationToken cancellationToken)
        {
            // The "Payment" client has no base address, and no member token: the gateway is not the fund's.
            using var response = await _httpClientService.GetClient(HttpClientService.Payment).PostAsJsonAsync(PaymentGatewayUrl, request, cancellationToken);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<CardPaymentResult>(cancellationToken);
        }

        public Task<PaymentResult> RecordPayment(PaymentRecord record, CancellationToken cancellationToken) => Api<IPaymentApi>().RecordPayment(record, cancellationToken);
    }
}
