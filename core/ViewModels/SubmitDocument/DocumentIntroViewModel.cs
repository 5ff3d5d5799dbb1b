/*
 * The second step of the submit document flow holds the DocumentSubmission passed in and hands
 * that same instance on to the file page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    /// <summary>How to send a document; a link may open it with the type, and the reference, already given.</summary>
    public class DocumentIntroViewModel : BaseViewModel<DocumentSubmission>
    {
        public DocumentIntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuSubmitDocuments;
            Steps = DocumentSelectionViewModel.FlowSteps;
            CurrentStep = 2;
            // Model itself is passed, so what later pages fill in lands on the submission that the
            // link or earlier steps started.
            NextCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DocumentImagesViewModel, DocumentSubmission>(Model));
        }

        /// <summary>
        /// Replaced by Prepare; the default instance keeps Model non-null until then.
        /// </summary>
        public DocumentSubmission Model { get; private set; } = new DocumentSubmission();

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(DocumentSubmission parameter)
        {
            Model = parameter;
        }
    }
}
