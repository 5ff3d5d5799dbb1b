using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    /// <summary>The document's files, which the page takes from the browser's file input.</summary>
    public class DocumentImagesViewModel : BaseViewModel<DocumentSubmission>
    {
        public DocumentImagesViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuSubmitDocuments;
            Steps = DocumentSelectionViewModel.FlowSteps;
            CurrentStep = 3;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public DocumentSubmission Model { get; private set; } = new DocumentSubmission();

        public List<FileModel> Images => Model.Images;

        public bool HasImages => Images.Count > 0;

        /// <summary>
        /// Goes on once a file is attached: to the reference, or straight to the review when the
        /// reference came with the link.
        /// </summary>
        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(DocumentSubmission parameter)
        {
            Model = parameter;
        }

        private async Task Next()
        {
            if (!HasImages)
            {
                ErrorText = Resources.SubmitDocumentNoFilesMessage;
                return;
            }
            ErrorText = null;
            if (Model.SkipReference)
            {
                await NavigationService.Navigate<DocumentSummaryViewModel, DocumentSubmission>(Model);
            }
            else
            {
                await NavigationService.Navigate<DocumentReferenceViewModel, DocumentSubmission>(Model);
            }
        }
    }
}
