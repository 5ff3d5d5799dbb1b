/*
 * Loads the membership, picks the person whose statements to list and fetches those statements;
 * the member can then switch person or fetch a statement's PDF. Initialize sets Membership and
 * SelectedPerson before LoadStatements reads them. UpdateMemberCommand reuses LoadStatements for
 * another person of the same membership. A downloaded file is kept on its TaxStatement object, as
 * base64 text in FileContent.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.TaxStatements
{
    /// <summary>
    /// The tax statements of the person chosen in the page's header, each downloaded as a PDF.
    /// </summary>
    public class TaxStatementsViewModel : BaseViewModel
    {
        private Models.Membership _membership;
        private Person _selectedPerson;
        private List<TaxStatement> _taxStatements = new List<TaxStatement>();

        public TaxStatementsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuTaxStatements;
            // The card's title, beside which the page's person selector shows.
            Subtitle = Resources.TaxStatementsSubtitle;
            DownloadTaxStatementCommand = new MvxAsyncCommand<TaxStatement>(DownloadTaxStatement);
            UpdateMemberCommand = new MvxAsyncCommand<int>(UpdateMember);
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        /// <summary>The person whose statements show; at first the signed-in person.</summary>
        public Person SelectedPerson { get => _selectedPerson; set => SetProperty(ref _selectedPerson, value); }

        public List<TaxStatement> TaxStatements
        {
            get => _taxStatements;
            set
            {
                // A null list is swapped for an empty one, so HasStatements can always read Count;
                // HasStatements derives from this list, so its change is raised here.
                SetProperty(ref _taxStatements, value ?? new List<TaxStatement>());
                RaisePropertyChanged(nameof(HasStatements));
            }
        }

        public bool HasStatements => TaxStatements.Count > 0;

        public string InformationTitle => Resources.TaxStatementsInformationTitle;

        public string InformationMessage => Resources.TaxStatementsInformationMessage;

        /// <summary>Fetches the statement's PDF into its FileContent, as base64 text.</summary>
        public IMvxAsyncCommand<TaxStatement> DownloadTaxStatementCommand { get; }

        /// <summary>Shows the statements of the person of this id.</summary>
        public IMvxAsyncCommand<int> UpdateMemberCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                IsMembershipSuspended = Membership.IsSuspended;
                var personId = await UserSettings.GetPersonId();
                // ChosenPerson's answer for the stored id is used, falling back to the first
                // person; with no people, SelectedPerson is null.
                SelectedPerson = Membership.ChosenPerson(personId)
                    ?? Membership.People.FirstOrDefault();
                await LoadStatements();
            });
        }

        private async Task LoadStatements()
        {
            // With no person, the list becomes empty through the setter and the service is not
            // called.
            TaxStatements = SelectedPerson == null ? null : await DataService.GetTaxStatements(SelectedPerson.PersonId, default);
        }

        private async Task UpdateMember(int personId)
        {
            // An id that isn't in the loaded membership, or no membership yet, leaves the
            // selection and the list unchanged.
            var person = Membership?.People.FirstOrDefault(p => p.PersonId == personId);
            if (person != null)
            {
                SelectedPerson = person;
                // Unlike Initialize, this reloads only the statements; the membership is not
                // fetched again.
                await RunBusy(LoadStatements);
            }
        }

        private async Task DownloadTaxStatement(TaxStatement taxStatement)
        {
            await RunBusy(async () =>
            {
                var file = await DataService.GetTaxStatementFile(taxStatement.PersonId, taxStatement.Year, default);
                // The bytes are kept on the statement passed in, not on this view model.
                taxStatement.FileContent = Convert.ToBase64String(file);
            });
        }
    }
}
