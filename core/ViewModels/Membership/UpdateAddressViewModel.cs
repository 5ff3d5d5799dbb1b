using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The address to change, the one it is (null for a new postal address) and the home address.</summary>
    public record UpdateAddressParameter(AddressType AddressType, Address Address, Address HomeAddress);

    /// <summary>
    /// Changes the membership's home or postal address. The home address keeps its state: a move
    /// to another state changes cover and premium, so the member is asked to contact the fund.
    /// </summary>
    public class UpdateAddressViewModel : AddressEntryViewModel<UpdateAddressParameter>
    {
        private AddressType _addressType = AddressType.Postal;
        private Address _homeAddress;
        private string _currentStateCode;

        public UpdateAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.PostalAddress;
            SetAsHomeCommand = new MvxAsyncCommand(() =>
            {
                Address = CopyOf(_homeAddress);
                return Task.CompletedTask;
            });
            UpdateCommand = new MvxAsyncCommand(Update);
        }

        /// <summary>A postal address can be made a copy of the home address.</summary>
        public bool ShowSetAsHome => _addressType == AddressType.Postal && _homeAddress != null;

        /// <summary>Only a postal address, or a home address with no state yet, takes a new state here.</summary>
        public bool CanUpdateState => _addressType == AddressType.Postal || string.IsNullOrWhiteSpace(_currentStateCode);

        public IMvxAsyncCommand SetAsHomeCommand { get; }

        /// <summary>Checks the fields, saves the address and goes back to the contact details.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(UpdateAddressParameter parameter)
        {
            _addressType = parameter.AddressType;
            _homeAddress = parameter.HomeAddress;
            _currentStateCode = parameter.Address?.StateCode;
            Address = CopyOf(parameter.Address);
            Title = _addressType == AddressType.Home ? Resources.HomeAddress : Resources.PostalAddress;
        }

        private async Task Update()
        {
            if (ValidateAddress() && await RunBusy(() => DataService.UpdateAddress(_addressType, Address, default)))
            {
                await NavigationService.Close(this);
            }
        }
    }
}
