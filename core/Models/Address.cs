namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>An Australian street or postal address.</summary>
    public class Address
    {
        public string Line1 { get; set; }

        public string Line2 { get; set; }

        public string Suburb { get; set; }

        /// <summary>"NSW", "VIC" and so on.</summary>
        public string StateCode { get; set; }

        public string Postcode { get; set; }

        /// <summary>The day the member moved to this address.</summary>
        public DateTime? EffectiveDate { get; set; }

        private IEnumerable<string> Lines => new[] { Line1, Line2 }.Where(line => !string.IsNullOrWhiteSpace(line));

        /// <summary>"1 Main St, Unit 2, Sydney NSW 2000".</summary>
        public string ToSingleLineString() => string.Join(", ", Lines.Append($"{Suburb} {StateCode} {Postcode}".Trim()));

        /// <summary>One line per part, as on an envelope.</summary>
        public string Formatted => string.Join("\n", Lines.Append($"{Suburb} {StateCode} {Postcode}".Trim()));

        /// <summary>Formatted for a web page, lines joined with line breaks.</summary>
        public string FormattedWeb => string.Join("<br/>", Lines.Append($"{Suburb} {StateCode} {Postcode}".Trim()).Select(System.Net.WebUtility.HtmlEncode));

        public override string ToString() => ToSingleLineString();
    }
}
