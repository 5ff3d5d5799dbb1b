using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    /// <summary>The kinds of document the fund accepts, to pick the one to send; a link may hand over the submission.</summary>
    public class DocumentSelectionViewModel : BaseViewModel<DocumentSubmission>
    {
        /// <summary>The submit document flow's steps.</summary>
        public static readonly string[] FlowSteps = { Resources.DocumentTypeStep, Resources.FlowStepStart, Resources.DocumentFilesStep, Resources.Reference, Resources.FlowStepReview };

        private List<DocumentType> _documentTypes;

        public DocumentSelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuSubmitDocuments;
            Steps = FlowSteps;
            CurrentStep = 1;
            SelectDocumentTypeCommand = new MvxAsyncCommand<DocumentType>(SelectDocumentType);
        }

        public DocumentSubmission Model { get; private set; } = new DocumentSubmission();

        public List<DocumentType> DocumentTypes { get => _documentTypes; set => SetProperty(ref _documentTypes, value); }

        /// <summary>The fund's description of the documents it takes, and where to ask, both shown.</summary>
        public bool ShowDescription => true;

        public bool ShowOutro => true;

        /// <summary>Takes the chosen type, known by its name, and goes on.</summary>
        public IMvxAsyncCommand<DocumentType> SelectDocumentTypeCommand { get; }

        public override void Prepare(DocumentSubmission parameter)
        {
            Model = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () => DocumentTypes = await DataService.GetDocumentTypes(default));
        }

        private async Task SelectDocumentType(DocumentType documentType)
        {
            Model.DocumentType = DocumentTypes?.FirstOrDefault(type => type.Name == documentType.Name) ?? documentType;
            await NavigationService.Navigate<DocumentIntroViewModel, DocumentSubmission>(Model);
        }
    }
}
