using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// A page where the member types in an address: the address, the states to pick from and an
    /// error text for each field, set by ValidateAddress.
    /// </summary>
    public abstract class AddressEntryViewModel<TParameter> : BaseViewModel<TParameter>
    {
        private Address _address = new Address();
        private string _line1ErrorMessage;
        private string _line2ErrorMessage;
        private string _suburbErrorMessage;
        private string _stateErrorMessage;
        private string _postcodeErrorMessage;

        protected AddressEntryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public Address Address { get => _address; set => SetProperty(ref _address, value); }

        public string[] StateCodes => Validation.StateCodes;

        public string Line1ErrorMessage { get => _line1ErrorMessage; set => SetProperty(ref _line1ErrorMessage, value); }
        public string Line2ErrorMessage { get => _line2ErrorMessage; set => SetProperty(ref _line2ErrorMessage, value); }
        public string SuburbErrorMessage { get => _suburbErrorMessage; set => SetProperty(ref _suburbErrorMessage, value); }
        public string StateErrorMessage { get => _stateErrorMessage; set => SetProperty(ref _stateErrorMessage, value); }
        public string PostcodeErrorMessage { get => _postcodeErrorMessage; set => SetProperty(ref _postcodeErrorMessage, value); }

        /// <summary>
        /// Line 1 and the suburb must be given, the state be one of StateCodes and the postcode four
        /// digits; sets each field's error text and tells whether all are right.
        /// </summary>
        protected bool ValidateAddress()
        {
            Line1ErrorMessage = string.IsNullOrWhiteSpace(Address.Line1) ? Resources.ContactDetailsLine1Required : null;
            SuburbErrorMessage = string.IsNullOrWhiteSpace(Address.Suburb) ? Resources.ContactDetailsSuburbRequired : null;
            StateErrorMessage = Validation.IsValidStateCode(Address.StateCode) ? null : Resources.ContactDetailsStateRequired;
            PostcodeErrorMessage = Validation.IsValidPostcode(Address.Postcode) ? null : Resources.ContactDetailsPostcodeInvalid;
            return Line1ErrorMessage == null && SuburbErrorMessage == null && StateErrorMessage == null && PostcodeErrorMessage == null;
        }

        /// <summary>A copy to edit, so the address shown elsewhere stays as it is until saved.</summary>
        protected static Address CopyOf(Address address) => address == null
            ? new Address()
            : new Address { Line1 = address.Line1, Line2 = address.Line2, Suburb = address.Suburb, StateCode = address.StateCode, Postcode = address.Postcode, EffectiveDate = address.EffectiveDate };
    }
}
