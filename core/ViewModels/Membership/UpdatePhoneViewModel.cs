/*
 * Edits one of a person's phone numbers. Prepare takes the person id and the entry, whose mobile
 * flag and type choose both the title and the check Update applies. Update validates the number,
 * sends a new number of the same type and closes the page when the save succeeds.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Changes one of the person's phone numbers: a mobile must be a mobile number.</summary>
    public class UpdatePhoneViewModel : BaseViewModel<ContactDetailsEntry<MemberPhoneNumber>>
    {
        private string _phoneNumber;
        private string _phoneNumberErrorMessage;
        private int _personId;
        /// <summary>
        /// Starts as an empty entry, so the field holds a value before Prepare replaces it with the
        /// entry that was passed in.
        /// </summary>
        private MemberPhoneNumber _entry = new MemberPhoneNumber();

        public UpdatePhoneViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateCommand = new MvxAsyncCommand(Update);
        }

        public string PhoneNumber { get => _phoneNumber; set => SetProperty(ref _phoneNumber, value); }

        public string PhoneNumberErrorMessage { get => _phoneNumberErrorMessage; set => SetProperty(ref _phoneNumberErrorMessage, value); }

        /// <summary>Checks the number, saves it and goes back to the contact details.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(ContactDetailsEntry<MemberPhoneNumber> parameter)
        {
            _personId = parameter.PersonId;
            _entry = parameter.Entry;
            PhoneNumber = _entry.Number;
            // The mobile flag takes priority over the type. Any entry that isn't mobile and isn't
            // Home is titled as a work phone.
            Title = _entry.IsMobile ? Resources.MobilePhone : _entry.Type == PhoneNumberType.Home ? Resources.Home : Resources.WorkPhone;
        }

        private async Task Update()
        {
            var isValid = _entry.IsMobile ? Validation.IsValidMobile(PhoneNumber) : Validation.IsValidPhone(PhoneNumber);
            // Cleared when the number is valid, so an old error disappears once the input passes.
            PhoneNumberErrorMessage = isValid ? null : _entry.IsMobile ? Resources.ContactDetailsMobileInvalid : Resources.ContactDetailsPhoneInvalid;
            // The check comes first, so an invalid number is never sent.
            if (isValid && await RunBusy(() => DataService.UpdatePhoneNumber(_personId, new MemberPhoneNumber { Type = _entry.Type, Number = PhoneNumber.Trim() }, default)))
            {
                await NavigationService.Close(this);
            }
        }
    }
}
