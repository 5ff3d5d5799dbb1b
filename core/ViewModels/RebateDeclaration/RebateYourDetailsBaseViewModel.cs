/*
 * Edits the policy holder's person details, phone number, home address and optional postal
 * address. Load takes all of them from the declaration once this step has been saved, or otherwise
 * from the fund's data when PrefillMemberData is set, or else starts blank. Apply runs every check
 * and refreshes all bindings. It writes to the Declaration only when all checks pass, storing no
 * postal address while it matches the home one.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>The policy holder's name, birth date, gender, phone number and addresses.</summary>
    public abstract class RebateYourDetailsBaseViewModel : RebateDeclarationFlowViewModel
    {
        /// <summary>
        /// Starts true, but Load sets it from the postal address it finds.
        /// </summary>
        private bool _postalAddressAsHomeAddress = true;

        protected RebateYourDetailsBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.RebateYourDetailsTitle;
            CurrentStep = 2;
        }

        public RebateDeclarationPerson Details { get; private set; }
        public RebatePhoneNumber PhoneNumber { get; private set; }
        public Address HomeAddress { get; private set; }
        public Address PostalAddress { get; private set; }

        /// <summary>Unticking shows the postal address fields.</summary>
        public bool PostalAddressAsHomeAddress { get => _postalAddressAsHomeAddress; set => SetProperty(ref _postalAddressAsHomeAddress, value); }

        public string[] StateCodes => Validation.StateCodes;

        public string PhoneNumberErrorText { get; private set; }
        public string HomeLine1ErrorMessage { get; private set; }
        public string HomeSuburbErrorMessage { get; private set; }
        public string HomeStateErrorMessage { get; private set; }
        public string HomePostcodeErrorMessage { get; private set; }
        public string PostalLine1ErrorMessage { get; private set; }
        public string PostalSuburbErrorMessage { get; private set; }
        public string PostalStateErrorMessage { get; private set; }
        public string PostalPostcodeErrorMessage { get; private set; }

        protected override void Load()
        {
            var details = Declaration.Details;
            // A saved policy holder marks this step as done, so every field then comes from the
            // declaration, even those left null, rather than mixing in the fund's data.
            var started = Declaration.PolicyHolder != null;
            Details = (started ? Declaration.PolicyHolder : PrefillMemberData ? details.PolicyHolder : null)?.Copy() ?? new RebateDeclarationPerson();
            // Only the Number of the source phone is carried into a new RebatePhoneNumber.
            PhoneNumber = new RebatePhoneNumber { Number = (started ? Declaration.PhoneNumber : PrefillMemberData ? details.PhoneNumber : null)?.Number };
            HomeAddress = Copy(started ? Declaration.HomeAddress : PrefillMemberData ? details.HomeAddress : null);
            var postal = started ? Declaration.PostalAddress : PrefillMemberData ? details.PostalAddress : null;
            PostalAddress = Copy(postal);
            // The box starts ticked when there is no postal address or its single-line text is
            // blank.
            PostalAddressAsHomeAddress = string.IsNullOrWhiteSpace(postal?.ToSingleLineString());
        }

        protected override bool Apply()
        {
            // The person's own result is kept aside so that the phone and address checks still run
            // and show their messages too.
            var valid = Details.Validate(DateTime.Today);
            PhoneNumberErrorText = Validation.IsValidPhone(PhoneNumber.Number) ? null : Resources.RebatePhoneNumberInvalid;
            (HomeLine1ErrorMessage, HomeSuburbErrorMessage, HomeStateErrorMessage, HomePostcodeErrorMessage) = AddressErrors(HomeAddress);
            (PostalLine1ErrorMessage, PostalSuburbErrorMessage, PostalStateErrorMessage, PostalPostcodeErrorMessage) =
                PostalAddressAsHomeAddress ? default : AddressErrors(PostalAddress);
            // The error texts have private setters without change notices, so one refresh of every
            // property shows them all.
            RaisePropertyChanged(string.Empty);
            if (!valid || new[] { PhoneNumberErrorText, HomeLine1ErrorMessage, HomeSuburbErrorMessage, HomeStateErrorMessage, HomePostcodeErrorMessage,
                PostalLine1ErrorMessage, PostalSuburbErrorMessage, PostalStateErrorMessage, PostalPostcodeErrorMessage }.Any(error => error != null))
            {
                return false;
            }
            Declaration.PolicyHolder = Details;
            Declaration.PhoneNumber = PhoneNumber;
            Declaration.HomeAddress = HomeAddress;
            // With the box ticked the postal fields are neither checked nor saved.
            Declaration.PostalAddress = PostalAddressAsHomeAddress ? null : PostalAddress;
            return true;
        }

        private static (string, string, string, string) AddressErrors(Address address) => (
            string.IsNullOrWhiteSpace(address.Line1) ? Resources.RebateAddressLine1Required : null,
            string.IsNullOrWhiteSpace(address.Suburb) ? Resources.RebateSuburbRequired : null,
            Validation.IsValidStateCode(address.StateCode) ? null : Resources.RebateStateRequired,
            Validation.IsValidPostcode(address.Postcode) ? null : Resources.RebatePostcodeInvalid);
    }
}
