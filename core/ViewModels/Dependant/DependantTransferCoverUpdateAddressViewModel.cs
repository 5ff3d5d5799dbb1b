/*
 * Changes the transfer request's address from the summary. The page edits a copy, writes it back
 * only when it is valid, and then closes so the summary shows again.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Changes the address of the transfer request, and nothing else.</summary>
    public class DependantTransferCoverUpdateAddressViewModel : AddressEntryViewModel<TransferCoverDetails>
    {
        private TransferCoverDetails _transferCoverDetails = new TransferCoverDetails();

        public DependantTransferCoverUpdateAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            // Passes 0 rather than a step number of the forward flow.
            TransferCoverFlowViewModel.ShowFlow(this, 0);
            UpdateCommand = new MvxAsyncCommand(async () =>
            {
                if (ValidateAddress())
                {
                    // Written into the request object that the summary passed in, so the summary
                    // holds the new address once this page has closed.
                    _transferCoverDetails.Address = Address;
                    await NavigationService.Close(this);
                }
            });
        }

        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(TransferCoverDetails parameter)
        {
            _transferCoverDetails = parameter;
            // Because this is a copy, leaving without Update keeps the old address on the request.
            Address = CopyOf(parameter.Address);
        }
    }
}
