using System.Text.RegularExpressions;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>The fund's rules for the details members type in.</summary>
    public static class Validation
    {
        /// <summary>Australia's states and territories, by code.</summary>
        public static readonly string[] StateCodes = { "ACT", "NSW", "NT", "QLD", "SA", "TAS", "VIC", "WA" };

        private static string Digits(string text) => Regex.Replace(text ?? string.Empty, @"[\s-]", string.Empty);

        public static bool IsValidEmail(string email) =>
            !string.IsNullOrWhiteSpace(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>An Australian mobile, 04 and eight digits; spaces and a +61 start are allowed.</summary>
        public static bool IsValidMobile(string phone) => Regex.IsMatch(NationalNumber(phone), @"^04\d{8}$");

        /// <summary>An Australian mobile or landline number.</summary>
        public static bool IsValidPhone(string phone) => Regex.IsMatch(NationalNumber(phone), @"^0[2-478]\d{8}$");

        private static string NationalNumber(string phone)
        {
            var digits = Regex.Replace(phone ?? string.Empty, @"[\s()-]", string.Empty);
            return digits.StartsWith("+61") ? "0" + digits[3..] : digits;
        }

        public static bool IsValidPostcode(string postcode) => Regex.IsMatch(postcode?.Trim() ?? string.Empty, @"^\d{4}$");

        public static bool IsValidStateCode(string stateCode) => StateCodes.Contains(stateCode?.Trim().ToUpperInvariant());

        /// <summary>Six digits, written as "062000" or "062-000".</summary>
        public static bool IsValidBsb(string bsb) => Regex.IsMatch(bsb?.Trim() ?? string.Empty, @"^\d{3}-?\d{3}$");

        /// <summary>A bank account number of five to nine digits.</summary>
        public static bool IsValidAccountNumber(string accountNumber) => Regex.IsMatch(Digits(accountNumber), @"^\d{5,9}$");

        /// <summary>Up to 32 letters, spaces and the marks banks allow in a name.</summary>
        public static bool IsValidAccountName(string accountName) =>
            !string.IsNullOrWhiteSpace(accountName) && Regex.IsMatch(accountName.Trim(), @"^[A-Za-z][A-Za-z '&.,-]{0,31}$");

        /// <summary>
        /// A Medicare card number: ten digits (an eleventh, the person's number on the card, may
        /// follow), the first 2 to 6, the ninth a check digit over the first eight and the tenth
        /// (the card's issue number) not 0.
        /// </summary>
        public static bool IsValidMedicareNumber(string number)
        {
            var digits = Digits(number);
            if (!Regex.IsMatch(digits, @"^[2-6]\d{9}\d?$"))
            {
                return false;
            }
            int[] weights = { 1, 3, 7, 9, 1, 3, 7, 9 };
            var sum = weights.Select((weight, i) => weight * (digits[i] - '0')).Sum();
            return sum % 10 == digits[8] - '0' && digits[9] != '0';
        }

        /// <summary>At least 8 characters, with an uppercase letter, a lowercase letter and a number (Resources.PasswordRequirements).</summary>
        public static bool IsValidPassword(string password) =>
            password != null && password.Length >= 8 && password.Any(char.IsUpper) && password.Any(char.IsLower) && password.Any(char.IsDigit);
    }
}
