/*
 * Changes the transfer request's email from the summary. The email is held in a local property and
 * run through the same EmailError check as the details page, and on success it is written back and
 * the page closes.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Changes the email of the transfer request, and nothing else; it may be left empty.</summary>
    public class DependantTransferCoverUpdateEmailViewModel : TransferCoverFlowViewModel
    {
        private string _emailAddress;
        private string _emailErrorMessage;

        public DependantTransferCoverUpdateEmailViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateCommand = new MvxAsyncCommand(async () =>
            {
                // A null message is the only way through. Any error text keeps the page open and
                // leaves the request's email unchanged.
                EmailErrorMessage = EmailError(EmailAddress);
                if (EmailErrorMessage == null)
                {
                    // Stored exactly as entered, without trimming.
                    TransferCoverDetails.Email = EmailAddress;
                    await NavigationService.Close(this);
                }
            });
        }

        public string EmailAddress { get => _emailAddress; set => SetProperty(ref _emailAddress, value); }

        public string EmailErrorMessage { get => _emailErrorMessage; set => SetProperty(ref _emailErrorMessage, value); }

        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(Models.TransferCoverDetails parameter)
        {
            base.Prepare(parameter);
            // base.Prepare stores the shared request before the field is filled from it.
            EmailAddress = parameter.Email;
        }
    }
}
