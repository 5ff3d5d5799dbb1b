using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// Asks whether a dependant near the end of their cover moves to a policy of their own or
    /// lets their cover end. Opened without a dependant, it takes the membership's first one at
    /// or past the review age.
    /// </summary>
    public class DependantTransferCoverViewModel : BaseViewModel<Person>
    {
        private Person _person;

        public DependantTransferCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.TransferToSingleCoverPolicy;
            TransferCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantTransferCoverInfoViewModel, TransferCoverDetails>(
                new TransferCoverDetails { Person = Person, ShowTransfer = false }), () => Person != null);
            EndCoverCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DependantEndCoverViewModel, FamilyCoverDetails>(new FamilyCoverDetails { Person = Person }), () => Person != null);
        }

        public Person Person { get => _person; set => SetProperty(ref _person, value); }

        public string BodyLabel => Person == null ? null : string.Format(Resources.TransferCoverQuestion, Person.GivenName);

        public string SubtextLabel => Person == null ? null : string.Format(Resources.TransferCoverQuestionDetails, Person.GivenName);

        public IMvxAsyncCommand TransferCommand { get; }

        /// <summary>Goes on to end the dependant's cover instead.</summary>
        public IMvxAsyncCommand EndCoverCommand { get; }

        public override void Prepare(Person parameter) => Person = parameter;

        public override async Task Initialize()
        {
            await base.Initialize();
            if (Person == null)
            {
                await RunBusy(async () => Person = await TransferCoverFlowViewModel.FindDependant(DataService));
                ErrorText ??= Person == null ? Resources.TransferCoverNoDependant : null;
                RaisePropertyChanged(nameof(BodyLabel));
                RaisePropertyChanged(nameof(SubtextLabel));
            }
        }
    }
}
