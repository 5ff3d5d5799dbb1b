/*
 * Third step of the transfer flow. It loads the fund's cover types for the dependant to choose
 * from. Before going on to the summary, it checks the start date held on the shared request. The
 * cover type is not checked, so it may be left empty.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>The cover the dependant is interested in, if they know, and the day it would start.</summary>
    public class DependantTransferCoverTypeViewModel : TransferCoverFlowViewModel
    {
        private List<string> _coverTypes;
        private string _coverStartDateErrorMessage;

        /// <summary>
        /// Step 3 of the transfer flow.
        /// </summary>
        public DependantTransferCoverTypeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor, 3)
        {
            NextCommand = new MvxAsyncCommand(Next);
        }

        /// <summary>The fund's kinds of cover, from the member API.</summary>
        public List<string> CoverTypes { get => _coverTypes; set => SetProperty(ref _coverTypes, value); }

        public string CoverStartDateErrorMessage { get => _coverStartDateErrorMessage; set => SetProperty(ref _coverStartDateErrorMessage, value); }

        public IMvxAsyncCommand NextCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The types load in Initialize, which runs after Prepare, and CoverTypes stays null
            // until the call returns.
            await RunBusy(async () => CoverTypes = await DataService.GetTransferCoverTypes(default));
        }

        private async Task Next()
        {
            // Checks the request's own CoverStartDate, since this page has no separate copy of the
            // date. A null message lets the flow go on.
            CoverStartDateErrorMessage = CoverStartDateError(TransferCoverDetails.CoverStartDate);
            if (CoverStartDateErrorMessage == null)
            {
                await NavigationService.Navigate<DependantTransferCoverSummaryViewModel, TransferCoverDetails>(TransferCoverDetails);
            }
        }
    }
}
