using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>A page of the update cover flow, handed the change as the member has built it so far.</summary>
    public abstract class BaseChangeCoverViewModel : BaseViewModel<ChangeCoverRequestHelper>
    {
        protected BaseChangeCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.UpdateCover;
        }

        public ChangeCoverRequestHelper ChangeCoverRequestHelper { get; private set; } = new ChangeCoverRequestHelper();

        public override void Prepare(ChangeCoverRequestHelper parameter)
        {
            ChangeCoverRequestHelper = parameter;
        }

        /// <summary>Goes on to the flow's next page with the change.</summary>
        protected Task GoTo<TViewModel>() where TViewModel : IMvxViewModel<ChangeCoverRequestHelper> =>
            NavigationService.Navigate<TViewModel, ChangeCoverRequestHelper>(ChangeCoverRequestHelper);
    }

    /// <summary>
    /// A page choosing one product from cards, whose included, restricted and excluded sections open
    /// and close together. Its products are priced for the member's answers on the about you page.
    /// </summary>
    public abstract class BaseCoverCardViewModel : BaseChangeCoverViewModel, ICoverCard
    {
        private bool _isIncludeExpanded;
        private bool _isRestrictedExpanded;
        private bool _isExcludedExpanded;
        private string _selectedCoverId;

        protected BaseCoverCardViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            ToggleExpandCommand = new MvxAsyncCommand<(string Title, bool IsExpanded)>(section =>
            {
                if (section.Title == Resources.Included) IsIncludeExpanded = section.IsExpanded;
                if (section.Title == Resources.Restricted) IsRestrictedExpanded = section.IsExpanded;
                if (section.Title == Resources.Excluded) IsExcludedExpanded = section.IsExpanded;
                return Task.CompletedTask;
            });
            SelectCoverCommand = new MvxAsyncCommand<string>(coverId =>
            {
                SelectedCoverId = coverId;
                return Task.CompletedTask;
            });
            NextCommand = new MvxAsyncCommand(Next);
        }

        public IMvxAsyncCommand<(string Title, bool IsExpanded)> ToggleExpandCommand { get; }

        public bool IsIncludeExpanded { get => _isIncludeExpanded; set => SetProperty(ref _isIncludeExpanded, value); }

        public bool IsRestrictedExpanded { get => _isRestrictedExpanded; set => SetProperty(ref _isRestrictedExpanded, value); }

        public bool IsExcludedExpanded { get => _isExcludedExpanded; set => SetProperty(ref _isExcludedExpanded, value); }

        public string SelectedCoverId { get => _selectedCoverId; set => SetProperty(ref _selectedCoverId, value); }

        /// <summary>Marks a card chosen, given its id; the page sets the product code on the change.</summary>
        public IMvxAsyncCommand<string> SelectCoverCommand { get; }

        public IMvxAsyncCommand NextCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var helper = ChangeCoverRequestHelper;
                helper.Offer = await DataService.GetCoverOffer(helper.HasHadHospitalCoverSince, helper.IncomeTier, default);
                ShowOffer();
            });
        }

        /// <summary>Shows the products offered, with the one chosen so far (if still offered) selected.</summary>
        protected abstract void ShowOffer();

        protected abstract Task Next();
    }
}
