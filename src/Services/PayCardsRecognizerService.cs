using Plugin.PayCards;
using Plugin.PayCards.Abstractions.Models;

namespace MobileHealthFund.Web.Services
{
    /// <summary>A browser cannot scan a card, so no card is read and the member types it in.</summary>
    public class PayCardsRecognizerService : IPayCardsRecognizerService
    {
        public Task<Card> ScanAsync() => Task.FromResult<Card>(null);
    }
}
