/*
 * Second step of the transfer flow. It edits a copy of the request's address, writes the copy back
 * only once it validates, and then passes the same request object on to the cover type page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Where the transferring dependant lives.</summary>
    public class DependantTransferCoverAddressViewModel : AddressEntryViewModel<TransferCoverDetails>
    {
        private TransferCoverDetails _transferCoverDetails = new TransferCoverDetails();

        public DependantTransferCoverAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            // The step numbers run in order across the pages: details is 1, this page is 2, type
            // is 3 and summary is 4.
            TransferCoverFlowViewModel.ShowFlow(this, 2);
            NextCommand = new MvxAsyncCommand(Next);
        }

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(TransferCoverDetails parameter)
        {
            _transferCoverDetails = parameter;
            // Editing a copy means that backing out leaves the request's address as it was.
            Address = CopyOf(parameter.Address);
        }

        private async Task Next()
        {
            if (ValidateAddress())
            {
                // The request object is shared by every page of the flow, so the later pages and
                // the summary see this address.
                _transferCoverDetails.Address = Address;
                await NavigationService.Navigate<DependantTransferCoverTypeViewModel, TransferCoverDetails>(_transferCoverDetails);
            }
        }
    }
}
