/*
 * Edits the Medicare card step of a rebate declaration. Load fills the fields from a card already
 * saved in this declaration, or from the fund's card when PrefillMemberData is set. Apply checks
 * every field together, sets one error message per field and refreshes all bindings. It writes a
 * new RebateMedicareDetails to the Declaration only when no message is set. Subclasses can change
 * the acceptance message through HasAcceptedRequiredMessage.
 */
using System.Globalization;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>
    /// The Medicare card of the person claiming the rebate: a valid card number, the person's
    /// reference number on it, the name, an expiry date not yet past, the card's colour, and the
    /// member's word that everyone covered is eligible for Medicare.
    /// </summary>
    public abstract class RebateMedicareBaseViewModel : RebateDeclarationFlowViewModel
    {
        /// <summary>
        /// HasAccepted is the only input here that raises a change notice when set; the other
        /// inputs and the error messages are refreshed by the RaisePropertyChanged call in Apply.
        /// </summary>
        private bool _hasAccepted;

        protected RebateMedicareBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.MedicareCardDetails;
            CurrentStep = 4;
        }

        /// <summary>The card the fund holds, offered as suggestions.</summary>
        public RebateMedicareDetails MedicareDetails => Declaration.Details.MedicareDetails;

        /// <summary>
        /// Apply accepts only these exact strings; the default comparison is case-sensitive, so
        /// "green" is refused.
        /// </summary>
        public string[] MedicareCardColours { get; } = { "Green", "Blue", "Yellow" };

        public string CardNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string Name { get; set; }
        public string ExpiryDate { get; set; }
        public string CardColour { get; set; }
        public bool HasAccepted { get => _hasAccepted; set => SetProperty(ref _hasAccepted, value); }

        public string CardNumberErrorMessage { get; private set; }
        public string ReferenceNumberErrorMessage { get; private set; }
        public string NameErrorMessage { get; private set; }
        public string ExpiryDateErrorMessage { get; private set; }
        public string CardColourErrorMessage { get; private set; }
        public string HasAcceptedErrorMessage { get; private set; }

        /// <summary>The message when the checkbox under the card is not ticked.</summary>
        protected virtual string HasAcceptedRequiredMessage => Resources.RebateMedicareEligibleRequired;

        protected override void Load()
        {
            // A card saved earlier in this declaration wins over the fund's card; with neither,
            // every field starts null.
            var card = Declaration.MedicareDetails ?? (PrefillMemberData ? MedicareDetails : null);
            CardNumber = card?.CardNumber;
            ReferenceNumber = card?.ReferenceNumber?.ToString(CultureInfo.InvariantCulture);
            Name = card?.Name;
            ExpiryDate = card?.ExpiryDate;
            CardColour = card?.CardColour;
            // The tick starts on only when this declaration already holds card details; prefilled
            // fund data leaves it off.
            HasAccepted = Declaration.MedicareDetails != null;
        }

        protected override bool Apply()
        {
            var today = DateTime.Today;
            CardNumberErrorMessage = Validation.IsValidMedicareNumber(CardNumber) ? null : Resources.RebateMedicareNumberInvalid;
            // The text is trimmed first, and NumberStyles.None then refuses signs, inner spaces
            // and decimals, so "3" passes while "0", "10" and "+3" fail; the parsed value is
            // reused when the card is built.
            ReferenceNumberErrorMessage = int.TryParse(ReferenceNumber?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var reference) && reference is >= 1 and <= 9
                ? null : Resources.RebateMedicareReferenceInvalid;
            NameErrorMessage = string.IsNullOrWhiteSpace(Name) ? Resources.RebateMedicareNameRequired : null;
            // The parsed expiry is the first day of that month, so the card counts through the
            // month's end: for "05" of a year, adding a month gives 1 June, and the card is
            // expired from that day on.
            ExpiryDateErrorMessage = !DateTime.TryParseExact(ExpiryDate?.Trim(), "MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiry) ? Resources.RebateMedicareExpiryInvalid
                : expiry.AddMonths(1) <= today ? Resources.RebateMedicareExpired
                : null;
            CardColourErrorMessage = ShowMedicareCardColour && !MedicareCardColours.Contains(CardColour) ? Resources.RebateMedicareColourRequired : null;
            HasAcceptedErrorMessage = ShowMedicareCoveredAcceptance && !HasAccepted ? HasAcceptedRequiredMessage : null;
            // An empty property name tells the view that every property may have changed, which is
            // how the error texts without their own notices reach the page.
            RaisePropertyChanged(string.Empty);
            // All checks run before this test, so every bad field shows its message at once
            // instead of one per attempt.
            if (new[] { CardNumberErrorMessage, ReferenceNumberErrorMessage, NameErrorMessage, ExpiryDateErrorMessage, CardColourErrorMessage, HasAcceptedErrorMessage }.Any(error => error != null))
            {
                return false;
            }
            // This is reached only when every check passed, so Name and ExpiryDate are not null
            // here; spaces are stripped from the card number and the colour is kept only while it
            // is shown.
            Declaration.MedicareDetails = new RebateMedicareDetails
            {
                CardNumber = CardNumber.Replace(" ", string.Empty),
                ReferenceNumber = reference,
                Name = Name.Trim(),
                ExpiryDate = ExpiryDate.Trim(),
                CardColour = ShowMedicareCardColour ? CardColour : null,
            };
            return true;
        }
    }
}
