namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A premium payment, built up over the payment pages.</summary>
    public class PaymentModel
    {
        /// <summary>Whether the payment is to clear premiums in arrears.</summary>
        public bool ShowArrears { get; set; }

        /// <summary>How far ahead of today premiums may be paid.</summary>
        public const int MaximumMonthsInAdvance = 12;

        /// <summary>Each premium period the plan's contribution text may name, as days over a divisor: a month is 365/12 days.</summary>
        private static readonly Dictionary<string, (decimal Days, decimal Divisor)> Periods = new(StringComparer.OrdinalIgnoreCase)
        {
            ["week"] = (7, 1), ["fortnight"] = (14, 1), ["month"] = (365, 12), ["quarter"] = (365, 4), ["half year"] = (365, 2), ["year"] = (365, 1),
        };

        /// <summary>The membership's plan: its paid-to date and premium.</summary>
        public Plan Plan { get; set; }

        /// <summary>True when the member chose an amount, false when they chose a paid-to date.</summary>
        public bool IsPayByAmount { get; set; }

        public decimal? Amount { get; set; }

        public DateTime? NewPaidTo { get; set; }

        public string NewPayToDateString => NewPaidTo?.ToString(Resources.PayToDateFormat);

        public string CardHolderName { get; set; }

        public string CardNumber { get; set; }

        public string MaskCardNumber { get; set; }

        public string CardExpiryDate { get; set; }

        public string CardCvv { get; set; }

        public DateTime PaidTo => Plan?.DatePaidTo?.Date ?? DateTime.Today;

        /// <summary>The premium and its period, from the plan's contribution text ("$412.80 per fortnight"); none when it can't be read.</summary>
        private (decimal Premium, decimal Days, decimal Divisor) Rate
        {
            get
            {
                var match = System.Text.RegularExpressions.Regex.Match(Plan?.ContributionText ?? string.Empty, @"\$([\d,]+(?:\.\d+)?) per (\w+(?: year)?)");
                return match.Success && Periods.TryGetValue(match.Groups[2].Value, out var period)
                    ? (decimal.Parse(match.Groups[1].Value.Replace(",", string.Empty), System.Globalization.CultureInfo.InvariantCulture), period.Days, period.Divisor)
                    : (0, 1, 1);
            }
        }

        /// <summary>What paying up to the given date costs: the premium for each day past the paid-to date, rounded up to the cent.</summary>
        public decimal AmountFor(DateTime paidTo)
        {
            var (premium, days, divisor) = Rate;
            return Math.Ceiling(Math.Max(0, (paidTo.Date - PaidTo).Days) * premium * divisor * 100 / days) * 0.01m;
        }

        /// <summary>The paid-to date an amount buys: the whole days of premium it pays, past the paid-to date.</summary>
        public DateTime PaidToFor(decimal amount)
        {
            var (premium, days, divisor) = Rate;
            return premium == 0 ? PaidTo : PaidTo.AddDays((double)Math.Floor(amount * days / (premium * divisor)));
        }

        /// <summary>The least that may be paid: one day's premium.</summary>
        public decimal MinimumAmount => AmountFor(PaidTo.AddDays(1));

        /// <summary>The furthest paid-to date a payment may reach, and what reaching it costs.</summary>
        public PaymentLimit MaximumPaymentAmount
        {
            get
            {
                var date = DateTime.Today.AddMonths(MaximumMonthsInAdvance);
                return new PaymentLimit { Date = date, Amount = AmountFor(date) };
            }
        }

        public string CurrentPaidInfoText => Plan == null ? null : string.Format(Resources.PaymentCurrentPaidInfo, PaidTo.ToString(Resources.PayToDateFormat), Plan.ContributionText);
    }

    /// <summary>A paid-to date and the amount that pays up to it.</summary>
    public class PaymentLimit
    {
        public DateTime Date { get; set; }

        public decimal Amount { get; set; }
    }
}
