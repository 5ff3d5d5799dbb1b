/*
 * Changes the cover type on the transfer request from the summary, offering the fund's list that
 * is loaded when the page opens. No check is made, and the choice is written back when Update
 * runs.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Changes the cover type of the transfer request, and nothing else; it may be left blank.</summary>
    public class DependantTransferCoverUpdateCoverTypeViewModel : TransferCoverFlowViewModel
    {
        private List<string> _coverTypes;
        private string _coverType;

        public DependantTransferCoverUpdateCoverTypeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateCommand = new MvxAsyncCommand(async () =>
            {
                // A blank or whitespace-only choice is stored as null, so "  " clears the type
                // instead of saving spaces.
                TransferCoverDetails.CoverType = string.IsNullOrWhiteSpace(CoverType) ? null : CoverType;
                await NavigationService.Close(this);
            });
        }

        public List<string> CoverTypes { get => _coverTypes; set => SetProperty(ref _coverTypes, value); }

        public string CoverType { get => _coverType; set => SetProperty(ref _coverType, value); }

        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(Models.TransferCoverDetails parameter)
        {
            base.Prepare(parameter);
            // Starts from the current type, which stays a local copy until UpdateCommand runs.
            CoverType = parameter.CoverType;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // CoverTypes is null until this call returns, the same as on the type page.
            await RunBusy(async () => CoverTypes = await DataService.GetTransferCoverTypes(default));
        }
    }
}
