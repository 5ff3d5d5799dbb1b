// Stand-in for the Plugin.PayCards package: the card scanner contract and the card it reads.
using Plugin.PayCards.Abstractions.Models;

namespace Plugin.PayCards
{
    public interface IPayCardsRecognizerService
    {
        Task<Card> ScanAsync();
    }
}

namespace Plugin.PayCards.Abstractions.Models
{
    public class Card
    {
        public string CardNumber { get; set; }
        public string CardHolderName { get; set; }
        public int ExpireMonth { get; set; }
        public int ExpireYear { get; set; }
    }
}
