namespace Fusion.MobileHealthFund.Core.Models.PaymentDetail
{
    /// <summary>How premiums are paid.</summary>
    public enum AccountType
    {
        DirectDebit,
        CreditCard,
        Invoice,
        Payroll,

        /// <summary>The same as DirectDebit.</summary>
        DebitAccount = DirectDebit,
    }

    /// <summary>The account premiums are paid from.</summary>
    public class ContributionAccount
    {
        public AccountType AccountType { get; set; }

        /// <summary>Set for a direct debit.</summary>
        public BankAccount BankAccount { get; set; }

        /// <summary>Set for a credit card.</summary>
        public CreditCard CreditCard { get; set; }

        public string Description { get; set; }
    }

    /// <summary>The bank account claim benefits are paid into.</summary>
    public class BenefitAccount
    {
        public BankAccount BankAccount { get; set; }
    }

    public class BankAccount
    {
        public string AccountName { get; set; }

        public string Bsb { get; set; }

        public string AccountNumber { get; set; }
    }

    public class CreditCard
    {
        public string CardHolderName { get; set; }

        /// <summary>The number with all but its last four digits hidden, as the fund answers it.</summary>
        public string MaskedCardNumber { get; set; }

        /// <summary>The whole number and the expiry ("MM/YY"), sent only when the card is changed.</summary>
        public string CardNumber { get; set; }

        public string ExpiryDate { get; set; }
    }

    /// <summary>The bank branch a BSB belongs to.</summary>
    public class BsbBranch
    {
        public string Bsb { get; set; }

        public string BankName { get; set; }

        public string Branch { get; set; }

        public override string ToString() => $"{BankName}, {Branch}";
    }
}
