/*
 * Collects a phone number and an email for the transfer request, filling them first from the
 * dependant's own records. Both are checked on the shared request itself, not on copies, before
 * the flow moves on to the address page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>How to reach the dependant: a phone number, and an email if they have one.</summary>
    public class DependantTransferCoverPersonDetailsViewModel : TransferCoverFlowViewModel
    {
        private string _phoneNumberErrorMessage;
        private string _emailErrorMessage;

        /// <summary>
        /// Step 1 of the transfer flow.
        /// </summary>
        public DependantTransferCoverPersonDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor, 1)
        {
            NextCommand = new MvxAsyncCommand(Next);
        }

        public string FullName => TransferCoverDetails.Person?.FullName;

        public string PhoneNumberErrorMessage { get => _phoneNumberErrorMessage; set => SetProperty(ref _phoneNumberErrorMessage, value); }

        public string EmailErrorMessage { get => _emailErrorMessage; set => SetProperty(ref _emailErrorMessage, value); }

        public IMvxAsyncCommand NextCommand { get; }

        /// <summary>Starts from the dependant's own mobile and email, where the fund has them.</summary>
        public override void Prepare(TransferCoverDetails parameter)
        {
            base.Prepare(parameter);
            // The ??= operator keeps a value already present on the request, for example after the
            // user comes back from the address page. It only fills a null from the person's
            // mobile, and leaves it null when there is no person.
            parameter.PhoneNumber ??= parameter.Person?.MobileNumber;
            parameter.Email ??= parameter.Person?.EmailAddress;
        }

        private async Task Next()
        {
            // Both checks run before the test, so each field shows its own error at the same
            // moment. A null message means the field passed.
            PhoneNumberErrorMessage = PhoneError(TransferCoverDetails.PhoneNumber);
            EmailErrorMessage = EmailError(TransferCoverDetails.Email);
            if (PhoneNumberErrorMessage == null && EmailErrorMessage == null)
            {
                // The same request object moves on, already holding the contact details that were
                // just checked.
                await NavigationService.Navigate<DependantTransferCoverAddressViewModel, TransferCoverDetails>(TransferCoverDetails);
            }
        }
    }
}
