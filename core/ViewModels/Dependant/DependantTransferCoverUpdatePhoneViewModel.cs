/*
 * Changes the transfer request's phone number from the summary. The number is held in a local
 * property and run through the same PhoneError check as the details page, and on success it is
 * written back and the page closes.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Changes the phone number of the transfer request, and nothing else.</summary>
    public class DependantTransferCoverUpdatePhoneViewModel : TransferCoverFlowViewModel
    {
        private string _phoneNumber;
        private string _phoneNumberErrorMessage;

        public DependantTransferCoverUpdatePhoneViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateCommand = new MvxAsyncCommand(async () =>
            {
                // A null message is the only way through. Any error keeps the page open and leaves
                // the request's number unchanged.
                PhoneNumberErrorMessage = PhoneError(PhoneNumber);
                if (PhoneNumberErrorMessage == null)
                {
                    // Stored exactly as entered, without trimming.
                    TransferCoverDetails.PhoneNumber = PhoneNumber;
                    await NavigationService.Close(this);
                }
            });
        }

        public string PhoneNumber { get => _phoneNumber; set => SetProperty(ref _phoneNumber, value); }

        public string PhoneNumberErrorMessage { get => _phoneNumberErrorMessage; set => SetProperty(ref _phoneNumberErrorMessage, value); }

        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(Models.TransferCoverDetails parameter)
        {
            base.Prepare(parameter);
            // base.Prepare stores the shared request before the field is filled from it.
            PhoneNumber = parameter.PhoneNumber;
        }
    }
}
