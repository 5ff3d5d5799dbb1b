using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>What an update page of the contact details is handed: whose details, and the entry to change.</summary>
    public record ContactDetailsEntry<T>(int PersonId, T Entry);

    /// <summary>
    /// The signed-in person's phone numbers and email, and the membership's home and postal
    /// addresses; a tap on one opens its update page, if the person may change it.
    /// </summary>
    public class ContactDetailsViewModel : BaseViewModel
    {
        private List<MemberPhoneNumber> _phoneNumbers;
        private List<MemberEmailAddress> _emailAddresses;
        private Address _homeAddress;
        private Address _postalAddress;
        private Person _person;

        public ContactDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ContactDetails;
            EditPhoneCommand = new MvxAsyncCommand<MemberPhoneNumber>(phone => Edit(CanEdit, Resources.ContactDetailsNotEditable,
                () => NavigationService.Navigate<UpdatePhoneViewModel, ContactDetailsEntry<MemberPhoneNumber>>(new(_person.PersonId, phone))));
            EditEmailCommand = new MvxAsyncCommand<MemberEmailAddress>(email => Edit(CanEdit, Resources.ContactDetailsNotEditable,
                () => NavigationService.Navigate<UpdateEmailAddressViewModel, ContactDetailsEntry<MemberEmailAddress>>(new(_person.PersonId, email))));
            EditAddressCommand = new MvxAsyncCommand<Address>(EditAddress);
        }

        /// <summary>Null until loaded, when the page shows only its heading.</summary>
        public List<MemberPhoneNumber> PhoneNumbers { get => _phoneNumbers; set => SetProperty(ref _phoneNumbers, value); }
        public List<MemberEmailAddress> EmailAddresses { get => _emailAddresses; set => SetProperty(ref _emailAddresses, value); }
        public Address HomeAddress { get => _homeAddress; set => SetProperty(ref _homeAddress, value); }

        /// <summary>Null when post goes to the home address.</summary>
        public Address PostalAddress { get => _postalAddress; set => SetProperty(ref _postalAddress, value); }

        /// <summary>Whether the person may change their phone numbers and email.</summary>
        public bool CanEdit => _person?.CanManageMember ?? false;

        /// <summary>The membership's addresses are the policy holder's to change.</summary>
        public bool CanEditHomeAddress => _person?.IsPolicyHolder ?? false;

        public bool CanEditPostalAddress => _person?.IsPolicyHolder ?? false;

        public IMvxAsyncCommand<MemberPhoneNumber> EditPhoneCommand { get; }
        public IMvxAsyncCommand<MemberEmailAddress> EditEmailCommand { get; }

        /// <summary>Edits the home address when given it, else the postal address (null when there is none).</summary>
        public IMvxAsyncCommand<Address> EditAddressCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await Load();
        }

        /// <summary>Back from an update page: reads the details again, so the change shows.</summary>
        protected override void OnReappearing()
        {
            _ = Load();
        }

        private Task Load() => RunBusy(async () =>
        {
            var membership = await DataService.GetMembership(default);
            IsMembershipSuspended = membership.IsSuspended;
            var personId = await UserSettings.GetPersonId();
            _person = membership.ChosenPerson(personId);
            var details = await DataService.GetMemberContactDetails(_person.PersonId, default);
            HomeAddress = details.HomeAddress;
            PostalAddress = details.PostalAddress;
            EmailAddresses = details.EmailAddresses;
            PhoneNumbers = details.PhoneNumbers;
        });

        private async Task Edit(bool canEdit, string notEditableText, Func<Task> open)
        {
            ErrorText = canEdit ? null : notEditableText;
            if (canEdit)
            {
                await open();
            }
        }

        private Task EditAddress(Address address)
        {
            var addressType = address != null && address == HomeAddress ? AddressType.Home : AddressType.Postal;
            var canEdit = addressType == AddressType.Home ? CanEditHomeAddress : CanEditPostalAddress;
            return Edit(canEdit, Resources.ContactDetailsAddressPolicyHolderOnly,
                () => NavigationService.Navigate<UpdateAddressViewModel, UpdateAddressParameter>(new(addressType, address, HomeAddress)));
        }
    }
}
