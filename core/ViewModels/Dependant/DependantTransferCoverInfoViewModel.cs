using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// How a transfer goes; once a request for the dependant has been sent, only says so, with no
    /// way on (as when there is no dependant to transfer).
    /// </summary>
    public class DependantTransferCoverInfoViewModel : TransferCoverFlowViewModel
    {
        private bool _showAlternateFlow;

        public DependantTransferCoverInfoViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            NextCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverPersonDetailsViewModel, TransferCoverDetails>(TransferCoverDetails));
        }

        /// <summary>True when a transfer request for the dependant is already with the fund.</summary>
        public bool ShowAlternateFlow { get => _showAlternateFlow; set => SetProperty(ref _showAlternateFlow, value); }

        public string AlternateFlowText => TransferCoverDetails.Person == null ? null : string.Format(Resources.TransferCoverAlreadyRequested, TransferCoverDetails.Person.GivenName);

        public IMvxAsyncCommand NextCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                TransferCoverDetails.Person ??= await FindDependant(DataService);
                ShowAlternateFlow = TransferCoverDetails.Person == null || await DataService.HasTransferRequest(TransferCoverDetails.Person.PersonId, default);
            });
            ErrorText ??= TransferCoverDetails.Person == null ? Resources.TransferCoverNoDependant : null;
        }
    }
}
