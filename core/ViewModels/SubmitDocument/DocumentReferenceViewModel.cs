/*
 * The fourth step of the submit document flow checks the reference on the shared submission and
 * passes the submission on to the review page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    /// <summary>The document's reference, which some kinds of document must have.</summary>
    public class DocumentReferenceViewModel : BaseViewModel<DocumentSubmission>
    {
        public DocumentReferenceViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuSubmitDocuments;
            Steps = DocumentSelectionViewModel.FlowSteps;
            CurrentStep = 4;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public DocumentSubmission Model { get; private set; } = new DocumentSubmission();

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(DocumentSubmission parameter)
        {
            Model = parameter;
        }

        private async Task Next()
        {
            // Only a type that says it needs a reference is checked, so a null type, or a blank
            // reference on an optional type, goes straight on; a required type with a reference of
            // only spaces is refused.
            if (Model.DocumentType?.IsReferenceRequired == true && string.IsNullOrWhiteSpace(Model.Reference))
            {
                ErrorText = Resources.DocumentReferenceRequired;
                return;
            }
            // Cleared so that a message from an earlier refused try does not linger.
            ErrorText = null;
            await NavigationService.Navigate<DocumentSummaryViewModel, DocumentSubmission>(Model);
        }
    }
}
