/*
 * Changes the transfer request's start date from the summary. The date is edited in a local
 * property and checked with the same CoverStartDateError rule that the type page uses. It is
 * copied to the shared request only when it passes, and then the page closes.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Changes the cover start date of the transfer request, and nothing else.</summary>
    public class DependantTransferCoverUpdateCoverStartViewModel : TransferCoverFlowViewModel
    {
        /// <summary>
        /// A local working copy of the date, so that an invalid or abandoned edit never reaches the
        /// request.
        /// </summary>
        private DateTime? _coverStart;
        private string _coverStartDateErrorMessage;

        public DependantTransferCoverUpdateCoverStartViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateCommand = new MvxAsyncCommand(async () =>
            {
                // A null message is the only way through. Any error keeps the page open and leaves
                // the request's date unchanged.
                CoverStartDateErrorMessage = CoverStartDateError(CoverStart);
                if (CoverStartDateErrorMessage == null)
                {
                    TransferCoverDetails.CoverStartDate = CoverStart;
                    await NavigationService.Close(this);
                }
            });
        }

        public DateTime? CoverStart { get => _coverStart; set => SetProperty(ref _coverStart, value); }

        public string CoverStartDateErrorMessage { get => _coverStartDateErrorMessage; set => SetProperty(ref _coverStartDateErrorMessage, value); }

        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(Models.TransferCoverDetails parameter)
        {
            base.Prepare(parameter);
            // base.Prepare runs first and stores the request that UpdateCommand later writes into.
            // The editor is then filled with the request's current date.
            CoverStart = parameter.CoverStartDate;
        }
    }
}
