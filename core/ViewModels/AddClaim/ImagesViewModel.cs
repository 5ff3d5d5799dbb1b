using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    /// <summary>The photos or scans of the receipts, which the page takes from the browser's file input.</summary>
    public class ImagesViewModel : BaseViewModel<AddClaimModel>
    {
        public ImagesViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SubmitClaim;
            Steps = IntroViewModel.FlowSteps;
            CurrentStep = 3;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public AddClaimModel Model { get; private set; } = new AddClaimModel();

        public List<FileModel> Images => Model.Images;

        public bool HasImages => Images.Count > 0;

        /// <summary>Goes on to the reference once at least one receipt is attached.</summary>
        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(AddClaimModel parameter)
        {
            Model = parameter;
        }

        private async Task Next()
        {
            if (!HasImages)
            {
                ErrorText = Resources.AddClaimNoImagesMessage;
                return;
            }
            ErrorText = null;
            await NavigationService.Navigate<ReferenceEntryViewModel, AddClaimModel>(Model);
        }
    }
}
