/*
 * Loads the membership, the chosen person, the plan and the cover, then narrows what the page
 * shows to an optional keyword. Hospital categories are filtered again on every read through
 * Matching. Extras limits are kept whole in _allBenefitLimits and copied into BenefitLimits by
 * ShowMatchingBenefitLimits whenever the person or the search changes. Matches reads
 * CoverSearchResult, so FilterWithSearchResult sets the search before it rebuilds anything.
 * Callback requests reuse the cover's CallbackRequests codes, and their outcome, a confirmation or
 * an error text, goes into one of three message properties.
 */
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>
    /// What the membership's cover includes: hospital categories included, restricted and excluded,
    /// and the chosen person's extras limits, narrowed to a searched keyword. The member may ask for a
    /// call about the cover, or about a category it doesn't fully cover.
    /// </summary>
    public class CoverViewModel : BaseViewModel
    {
        /// <summary>
        /// The topic codes are sent to RequestCoverCallback and looked for in
        /// cover.CallbackRequests. Category requests use the category's Code instead. Hospital and
        /// review requests share one message.
        /// </summary>
        private const string HospitalTopic = "hospital";
        private const string ExtrasTopic = "extras";
        private const string ReviewTopic = "review";

        private Models.Membership _membership;
        private Person _selectedPerson;
        private Plan _plan;
        private CurrentCover _cover;
        private CoverSearchResult _coverSearchResult;
        private bool _showExtras;
        private string _hospitalCallbackMessage;
        private string _extrasCallbackMessage;
        private string _clinicalCategoryCallbackMessage;
        /// <summary>
        /// Every extras limit the selected person has, before any search is applied.
        /// LoadBenefitLimits replaces this list, and BenefitLimits is rebuilt from it.
        /// </summary>
        private List<BenefitLimitSpeciality> _allBenefitLimits = new List<BenefitLimitSpeciality>();

        public CoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.YourCover;
            Subtitle = Resources.MenuWhatsCovered;
            // Busy from the start: the page reads the plan, so it shows its details only once loaded.
            IsBusy = true;
            RequestHospitalCallbackCommand = new MvxAsyncCommand(() => RequestCallback(HospitalTopic));
            RequestCoverReviewCallbackCommand = new MvxAsyncCommand(() => RequestCallback(ReviewTopic));
            RequestExtrasCallbackCommand = new MvxAsyncCommand(() => RequestCallback(ExtrasTopic));
            // The command passes the tapped category itself, so RequestCategoryCallback can send
            // its Code and then mark it as asked about.
            RequestClinicalCategoryCallbackCommand = new MvxAsyncCommand<ClinicalCategory>(RequestCategoryCallback);
            // Before the cover loads, Cover is null and the dialog receives null;
            // CoverInfoViewModel accepts this and shows no title.
            ViewHospitalInfoCommand = new MvxAsyncCommand(() => NavigationService.Navigate<CoverInfoViewModel, TextContent>(Cover?.HospitalInfo));
            // This command only logs an analytics event with the category's code. It does not
            // navigate.
            ViewClinicalCategoryDetailsCommand = new MvxCommand<ClinicalCategory>(category =>
                AnalyticsService.LogEvent("cover_category_viewed", new Dictionary<string, object> { ["code"] = category.Code }));
            ViewSpecialityCommand = new MvxAsyncCommand<BenefitLimitSpeciality>(speciality => NavigationService.Navigate<BenefitViewModel, BenefitLimitSpeciality>(speciality));
            // Passing null clears the keyword, so every category and limit matches again.
            // ShowExtras is left as it was.
            ClearSearchCommand = new MvxAsyncCommand(() => FilterWithSearchResult(null));
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        /// <summary>The person whose extras limits show.</summary>
        public Person SelectedPerson { get => _selectedPerson; set => SetProperty(ref _selectedPerson, value); }

        public Plan Plan { get => _plan; set => SetProperty(ref _plan, value); }

        public CurrentCover Cover { get => _cover; set => SetProperty(ref _cover, value); }

        /// <summary>The chosen person's extras limits that match the search; changed in place, never replaced.</summary>
        public ObservableCollection<BenefitLimitSpeciality> BenefitLimits { get; } = new ObservableCollection<BenefitLimitSpeciality>();

        /// <summary>The keyword the cover is narrowed to; null shows all of it.</summary>
        public CoverSearchResult CoverSearchResult { get => _coverSearchResult; set => SetProperty(ref _coverSearchResult, value); }

        /// <summary>
        /// A keyword made only of whitespace counts as no search. Matches relies on this, because
        /// it reads Keyword only after this check has passed.
        /// </summary>
        public bool ShowSearchKeyword => !string.IsNullOrWhiteSpace(CoverSearchResult?.Keyword);

        /// <summary>The extras tab shows rather than the hospital one.</summary>
        public bool ShowExtras { get => _showExtras; set => SetProperty(ref _showExtras, value); }

        public bool HasHospitalCover => Cover?.Hospital != null;

        public bool HasExtrasCover => Cover?.Extras != null;

        public bool ShowSearch => HasHospitalCover || HasExtrasCover;

        /// <summary>The offer to review the cover; without hospital cover the hospital tab makes it.</summary>
        public bool ShowCoverCallback => HasHospitalCover;

        public IEnumerable<ClinicalCategory> IncludedClinicalCategories => Matching(Cover?.Hospital?.IncludedCategories);

        public IEnumerable<ClinicalCategory> RestrictedClinicalCategories => Matching(Cover?.Hospital?.RestrictedCategories);

        public IEnumerable<ClinicalCategory> ExcludedClinicalCategories => Matching(Cover?.Hospital?.ExcludedCategories);

        /// <summary>
        /// Each count runs the filter again over the current cover and keyword. It is never stored.
        /// </summary>
        public int IncludedCount => IncludedClinicalCategories.Count();

        public int RestrictedCount => RestrictedClinicalCategories.Count();

        public int ExcludedCount => ExcludedClinicalCategories.Count();

        /// <summary>A group shows when the product has categories of its kind, even if none match the search.</summary>
        public bool ShowIncluded => Cover?.Hospital?.IncludedCategories.Count > 0;

        /// <summary>
        /// With no hospital cover, `null &gt; 0` evaluates to false, so the group stays hidden
        /// without a null check.
        /// </summary>
        public bool ShowRestricted => Cover?.Hospital?.RestrictedCategories.Count > 0;

        public bool ShowExcluded => Cover?.Hospital?.ExcludedCategories.Count > 0;

        /// <summary>Included starts open; a search opens the groups it found categories in.</summary>
        public bool IncludedExpanded => !ShowSearchKeyword || IncludedCount > 0;

        /// <summary>
        /// Restricted and excluded groups start closed. A search opens them only where it found
        /// something; for example, a keyword that matches one restricted category opens that group
        /// and leaves excluded closed.
        /// </summary>
        public bool RestrictedExpanded => ShowSearchKeyword && RestrictedCount > 0;

        public bool ExcludedExpanded => ShowSearchKeyword && ExcludedCount > 0;

        public string IncludedDescription => Resources.IncludedDescription;

        public string RestrictedDescription => Resources.RestrictedDescription;

        public string ExcludedDescription => Resources.ExcludedDescription;

        public string HospitalCallbackMessage { get => _hospitalCallbackMessage; set => SetProperty(ref _hospitalCallbackMessage, value); }

        public string ExtrasCallbackMessage { get => _extrasCallbackMessage; set => SetProperty(ref _extrasCallbackMessage, value); }

        /// <summary>Shown under each category the member asked about.</summary>
        public string ClinicalCategoryCallbackMessage { get => _clinicalCategoryCallbackMessage; set => SetProperty(ref _clinicalCategoryCallbackMessage, value); }

        /// <summary>
        /// Any message hides the button, including an error text set by a failed request, as well
        /// as the loaded confirmation.
        /// </summary>
        public bool ShowHospitalCallbackButton => string.IsNullOrEmpty(HospitalCallbackMessage);

        public bool ShowExtrasCallbackButton => string.IsNullOrEmpty(ExtrasCallbackMessage);

        /// <summary>
        /// This depends only on whether the membership is suspended, not on which categories have
        /// already been asked about.
        /// </summary>
        public bool ShowClinicalCategoryCallbackButton => !IsMembershipSuspended;

        /// <summary>The fund takes calls only about categories the cover restricts or excludes.</summary>
        public bool AllowIncludedHospitalCoverCallback => false;

        /// <summary>Ambulance cover depends on the member's state, so the note goes with any cover.</summary>
        public bool ShowAmbulanceDisclaimer => HasHospitalCover || HasExtrasCover;

        public TextContent HospitalTermsAndConditions => Cover?.HospitalTermsAndConditions;

        /// <summary>
        /// The terms show only when their text has non-whitespace content; empty or missing terms
        /// hide them.
        /// </summary>
        public bool HasHospitalTermsAndConditions => !string.IsNullOrWhiteSpace(HospitalTermsAndConditions?.Text);

        /// <summary>The extras product's information.</summary>
        public string ProductWebpage => Cover?.Extras?.Webpage;

        public IMvxAsyncCommand RequestHospitalCallbackCommand { get; }

        public IMvxAsyncCommand RequestCoverReviewCallbackCommand { get; }

        public IMvxAsyncCommand RequestExtrasCallbackCommand { get; }

        public IMvxAsyncCommand<ClinicalCategory> RequestClinicalCategoryCallbackCommand { get; }

        /// <summary>Opens the dialog on what included, restricted and excluded mean.</summary>
        public IMvxAsyncCommand ViewHospitalInfoCommand { get; }

        public IMvxCommand<ClinicalCategory> ViewClinicalCategoryDetailsCommand { get; }

        public IMvxAsyncCommand<BenefitLimitSpeciality> ViewSpecialityCommand { get; }

        public IMvxAsyncCommand ClearSearchCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The order of steps matters. Categories are flagged before Cover is assigned, so
            // bindings that react to Cover already see HasCallback. LoadBenefitLimits runs last
            // because it reads HasExtrasCover, which depends on Cover.
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                // If no person matches the stored id, the first person on the membership is used.
                // With no people at all, SelectedPerson is null and no limits load.
                SelectedPerson = Membership.ChosenPerson(personId) ?? Membership.People.FirstOrDefault();
                IsMembershipSuspended = Membership.IsSuspended;
                Plan = await DataService.GetPlan(default);
                var cover = await DataService.GetCover(default);
                var requests = cover.CallbackRequests;
                // All three hospital groups are walked. Without hospital cover, no categories are
                // walked.
                foreach (var category in cover.Hospital == null ? Enumerable.Empty<ClinicalCategory>() : cover.Hospital.IncludedCategories.Concat(cover.Hospital.RestrictedCategories).Concat(cover.Hospital.ExcludedCategories))
                {
                    // A category counts as asked about when its Code appears among the cover's
                    // pending callback requests.
                    category.HasCallback = requests.Contains(category.Code);
                }
                // This is set without a condition because it shows only under categories whose
                // HasCallback is true.
                ClinicalCategoryCallbackMessage = Resources.CallbackRequested;
                // A pending hospital request or a pending review request both show as a hospital
                // callback already requested.
                HospitalCallbackMessage = requests.Contains(HospitalTopic) || requests.Contains(ReviewTopic) ? Resources.CallbackRequested : null;
                ExtrasCallbackMessage = requests.Contains(ExtrasTopic) ? Resources.CallbackRequested : null;
                Cover = cover;
                await LoadBenefitLimits();
            });
        }

        /// <summary>Shows another person's extras limits.</summary>
        public Task UpdateMemberOnWeb(int personId)
        {
            // First throws InvalidOperationException when no person has this id. The current
            // keyword stays in force, because the reload filters through Matches again.
            SelectedPerson = Membership.People.First(person => person.PersonId == personId);
            return RunBusy(LoadBenefitLimits);
        }

        /// <summary>Narrows the cover to the services whose names or descriptions hold the keyword; null shows it all.</summary>
        public Task FilterWithSearchResult(CoverSearchResult coverSearchResult)
        {
            CoverSearchResult = coverSearchResult;
            // Limits must be filtered before the tab choice below, because that choice reads
            // BenefitLimits.Count.
            ShowMatchingBenefitLimits();
            if (ShowSearchKeyword)
            {
                // The page switches to the extras tab only when the search found extras limits but
                // no hospital category. For example, a keyword that matches 2 limits and 0
                // categories sets ShowExtras to true, while 2 limits and 1 category set it to
                // false. Clearing the search leaves the tab as it was.
                ShowExtras = HasExtrasCover && BenefitLimits.Count > 0 && IncludedCount + RestrictedCount + ExcludedCount == 0;
            }
            return Task.CompletedTask;
        }

        private async Task LoadBenefitLimits()
        {
            // A private person, a null SelectedPerson (the pattern fails on null) or no extras
            // cover gives an empty list, and the service is not called.
            _allBenefitLimits = HasExtrasCover && SelectedPerson is { IsPrivate: false }
                ? await DataService.GetBenefitLimits(SelectedPerson.PersonId, default)
                : new List<BenefitLimitSpeciality>();
            ShowMatchingBenefitLimits();
        }

        private void ShowMatchingBenefitLimits()
        {
            // BenefitLimits has no setter, so it is cleared and refilled in place. Views bound to
            // it therefore keep the same collection.
            BenefitLimits.Clear();
            // A speciality is kept whole when its own name matches or when any one of its limits
            // matches. Limits inside a speciality are not filtered one by one.
            foreach (var speciality in _allBenefitLimits.Where(s => Matches(s.Name) || s.Limits.Any(limit => Matches(limit.Name))))
            {
                BenefitLimits.Add(speciality);
            }
        }

        /// <summary>
        /// Each HTML tag in the description is replaced with a space before matching, so markup
        /// never matches and words on either side of a tag stay apart; for example,
        /// "&lt;b&gt;Heart&lt;/b&gt;" becomes " Heart ". A null group gives an empty sequence.
        /// </summary>
        private IEnumerable<ClinicalCategory> Matching(IEnumerable<ClinicalCategory> categories) =>
            categories?.Where(category => Matches(category.Name) || Matches(Regex.Replace(category.Description ?? "", "<[^>]+>", " ")))
            ?? Enumerable.Empty<ClinicalCategory>();

        /// <summary>
        /// With no keyword, everything matches. Otherwise the test is a case-insensitive substring
        /// search, and null text is treated as empty, so it matches only when there is no search.
        /// </summary>
        private bool Matches(string text) =>
            !ShowSearchKeyword || (text ?? "").Contains(CoverSearchResult.Keyword, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Failures are caught and turned into a message that shows in place of the button. The
        /// review topic writes to HospitalCallbackMessage, like the hospital topic.
        /// </summary>
        private async Task RequestCallback(string topic)
        {
            string message;
            try
            {
                await DataService.RequestCoverCallback(topic, default);
                message = Resources.CallbackRequested;
            }
            catch (Exception exception)
            {
                message = GetErrorText(exception);
            }
            if (topic == ExtrasTopic)
            {
                ExtrasCallbackMessage = message;
            }
            else
            {
                HospitalCallbackMessage = message;
            }
        }

        private async Task RequestCategoryCallback(ClinicalCategory category)
        {
            try
            {
                await DataService.RequestCoverCallback(category.Code, default);
                ClinicalCategoryCallbackMessage = Resources.CallbackRequested;
            }
            catch (Exception exception)
            {
                ClinicalCategoryCallbackMessage = GetErrorText(exception);
            }
            // The category is marked after either outcome, so the shared message shows under it,
            // whether that message is the confirmation or the error. Because the message is
            // shared, a later request changes the text under every category already marked.
            category.HasCallback = true;
        }
    }
}
