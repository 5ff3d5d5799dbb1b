/*
 * Checks the Medicare card details of the person being added when Next is pressed. Each of the
 * five fields gets its own error text, which is set to null when that field is right, so the page
 * can show every problem at once. The flow moves on through GoOnFrom only when all five errors are
 * null.
 */
using System.Globalization;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>The Medicare card of the person being added.</summary>
    public class MedicareDetailsViewModel : AddPeopleFlowViewModel
    {
        public MedicareDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.MedicareCardDetails;
            NextCommand = new MvxAsyncCommand(async () =>
            {
                var person = NewPerson;
                MedicareCardNumberErrorMessage = Validation.IsValidMedicareNumber(person.MedicareCardNumber) ? null : Resources.AddPeopleMedicareNumberInvalid;
                // After trimming, the reference number must be a single digit from 1 to 9. For
                // example, " 3 " passes, while "0", "12" or null fail.
                MedicarePersonNumberErrorMessage = person.MedicareCardReferenceNumber?.Trim() is { Length: 1 } number && number[0] is >= '1' and <= '9'
                    ? null : Resources.AddPeopleMedicareReferenceInvalid;
                // The expiry parses as the first day of its month, so a card stays valid through
                // that whole month. It counts as expired from the first day of the next month,
                // when adding one month no longer lands after today.
                ExpiredDateErrorMessage = !DateTime.TryParseExact(person.MedicareExpiryDate, "MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiry)
                    ? Resources.AddPeopleMedicareExpiryInvalid
                    : expiry.AddMonths(1) <= DateTime.Today ? Resources.AddPeopleMedicareExpired : null;
                // Any text that parses as a MedicareCardColor passes; null or empty text fails.
                CardColorErrorMessage = Enum.TryParse<MedicareCardColor>(person.MedicareCardColor, out _) ? null : Resources.AddPeopleMedicareColourRequired;
                NameErrorMessage = string.IsNullOrWhiteSpace(person.MedicareCardMemberName) ? Resources.AddPeopleMedicareNameRequired : null;
                // Every check above runs before this test, so a press that fixes one field still
                // shows the errors of the others.
                if (new[] { MedicareCardNumberErrorMessage, MedicarePersonNumberErrorMessage, ExpiredDateErrorMessage, CardColorErrorMessage, NameErrorMessage }.All(error => error == null))
                {
                    await GoOnFrom(2);
                }
            });
        }

        public string MedicareCardNumberErrorMessage { get; set; }
        public string MedicarePersonNumberErrorMessage { get; set; }
        public string ExpiredDateErrorMessage { get; set; }
        public string CardColorErrorMessage { get; set; }
        public string NameErrorMessage { get; set; }

        public IMvxAsyncCommand NextCommand { get; }
    }
}
