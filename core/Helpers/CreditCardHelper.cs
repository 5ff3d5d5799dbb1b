using System.Globalization;
using System.Text.RegularExpressions;
using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>Checks the card details a member types in.</summary>
    public interface ICreditCardHelper
    {
        /// <summary>Visa or MasterCard by the number's first digits, else None.</summary>
        EntryIconType CardType(string cardNumber);

        /// <summary>Null for sixteen digits that pass the Luhn check, else the message to show.</summary>
        string CardNumberError(string cardNumber);

        /// <summary>Null for an MM/YY date from this month on, else the message to show.</summary>
        string ExpiryDateError(string expiryDate, DateTime today);

        /// <summary>Null for three digits, else the message to show.</summary>
        string CvvError(string cvv);

        /// <summary>The number as a summary shows it: all but the last four digits hidden.</summary>
        string Mask(string cardNumber);
    }

    public class CreditCardHelper : ICreditCardHelper
    {
        public static string Digits(string text) => Regex.Replace(text ?? string.Empty, @"[\s-]", string.Empty);

        public EntryIconType CardType(string cardNumber)
        {
            var digits = Digits(cardNumber);
            if (digits.StartsWith('4'))
            {
                return EntryIconType.CardTypeVisa;
            }
            var prefix = digits.Length >= 4 && int.TryParse(digits[..4], out var first4) ? first4 : 0;
            return prefix is >= 5100 and <= 5599 or >= 2221 and <= 2720 ? EntryIconType.CardTypeMasterCard : EntryIconType.None;
        }

        public string CardNumberError(string cardNumber)
        {
            var digits = Digits(cardNumber);
            if (!Regex.IsMatch(digits, @"^\d{16}$"))
            {
                return Resources.CreditCardNumberInvalid;
            }
            // Luhn: from the right, every second digit is doubled (less 9 past 9); the sum ends in 0.
            var sum = digits.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d);
            return sum % 10 == 0 ? null : Resources.CreditCardNumberInvalid;
        }

        public string ExpiryDateError(string expiryDate, DateTime today)
        {
            if (!DateTime.TryParseExact(expiryDate?.Trim(), "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var month))
            {
                return Resources.CreditCardExpiryDateInvalid;
            }
            // A card is good to the last day of its expiry month.
            return month.AddMonths(1) <= today.Date ? Resources.CreditCardExpired : null;
        }

        public string CvvError(string cvv) => Regex.IsMatch(cvv?.Trim() ?? string.Empty, @"^\d{3}$") ? null : Resources.CreditCardCvvInvalid;

        public string Mask(string cardNumber)
        {
            var digits = Digits(cardNumber);
            return digits.Length < 4 ? digits : "XXXX XXXX XXXX " + digits[^4..];
        }
    }
}
