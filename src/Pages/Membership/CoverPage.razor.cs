/*
 * Renders the membership cover page. It shows the plan's hospital and extras benefits in two tabs,
 * a cover search panel and a cover review prompt, all inside a BaseSearchPage shell. State lives
 * mostly in the injected CoverViewModel and CoverSearchViewModel. Buttons in the markup call the
 * view model's commands, and the page re-renders after them. The selected tab is not stored here:
 * it is read from and written to ViewModel.ShowExtras. The extras list is a virtualized component
 * captured by reference. It is refreshed when BenefitLimits changes or when the user switches to
 * the extras tab.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Membership
{
    /// <summary>
    /// The page is built in C# through BuildRenderTree rather than Razor markup, so every element
    /// and attribute has an explicit sequence number.
    /// </summary>
    [Route("/membership/cover")]
    public class CoverPage : ViewModelComponent<CoverViewModel>
    {
        /// <summary>
        /// The two tab values bound to the TabMenu. The view model only stores whether Extras is
        /// selected, so anything other than Extras is treated as Hospital.
        /// </summary>
        enum CoverTab
        {
            Hospital, Extras
        }

        /// <summary>
        /// EditForm needs a Model object. This type has no fields because the search text is held
        /// in CoverSearchViewModel.SearchText, so the form has nothing to validate.
        /// </summary>
        private class SubmitModel
        {
        }

        /// <summary>
        /// Records the last tab passed through the CurrentCoverTab setter, so the setter can tell
        /// when the tab moves from Hospital to Extras.
        /// </summary>
        private CoverTab _currentCoverTab;
        /// <summary>
        /// Set by the component reference capture in BuildExtrasTab. It stays null until the extras
        /// list has rendered, so every refresh call checks it first.
        /// </summary>
        private Virtualize<BenefitLimitSpeciality> _virtualBenefitList;
        private SubmitModel _model = new SubmitModel();

        /// <summary>
        /// A per-instance GUID used to pair the search heading's id with the section's
        /// aria-labelledby, so two instances never share an id.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        /// <summary>
        /// Its PropertyChanged event is hooked in OnInitializedAsync, and it feeds the search
        /// panel. When it is null, the search content renders nothing.
        /// </summary>
        [Inject]
        private CoverSearchViewModel CoverSearchViewModel { get; set; }

        /// <summary>
        /// The selected tab derived from the view model. Reads and writes both keep
        /// ViewModel.ShowExtras and _currentCoverTab in step.
        /// </summary>
        private CoverTab CurrentCoverTab
        {
            // Each read recomputes the tab from ShowExtras and sends it through the setter. If
            // ShowExtras is true while _currentCoverTab is still Hospital, the read refreshes the
            // extras list and returns Extras. With ViewModel null it returns Hospital.
            get => CurrentCoverTab = (ViewModel?.ShowExtras ?? false) ? CoverTab.Extras : CoverTab.Hospital;
            // Writes go to the view model, so the selection survives re-renders and other code can
            // change the tab by setting ShowExtras.
            set
            {
                bool isExtrasCover = value == CoverTab.Extras;
                // Reloads the captured extras list only on the change from Hospital to Extras, so
                // it shows the current BenefitLimits contents. Re-selecting Extras, or moving to
                // Hospital, triggers no reload.
                if (isExtrasCover &&
                    _currentCoverTab == CoverTab.Hospital &&
                    _virtualBenefitList != null)
                {
                    _virtualBenefitList.RefreshDataAsync();
                }
                _currentCoverTab = value;

                // A null ViewModel leaves ShowExtras untouched, while _currentCoverTab is still
                // updated.
                if (ViewModel != null)
                    ViewModel.ShowExtras = isExtrasCover;
            }
        }
        [Inject]
        public SpecialtyIconHelper SpecialtyIconHelper { get; set; }

        /// <summary>
        /// Used by the clinical category callback buttons. After the request, focus returns to that
        /// category's accordion button, whose id follows the same button_{Code} pattern set in
        /// BuildClinicalCategoryGroup.
        /// </summary>
        public async Task GenerateRequestCallback(ClinicalCategory category)
        {
            await RequestCallback(category);
            // The focus call goes through JS interop to the function SetFocusToElement. It is
            // skipped when there is no category, since there is then no button id to build.
            if (category != null)
                await JS.InvokeVoidAsync("SetFocusToElement", $"button_{category.Code}");

        }

        /// <summary>
        /// Runs the category callback command and then re-renders, so the category's HasCallback
        /// message and button state appear.
        /// </summary>
        public async Task RequestCallback(ClinicalCategory category)
        {
            await ViewModel.RequestClinicalCategoryCallbackCommand.ExecuteAsync(category);
            // Called explicitly because the command may change view model state that this page
            // reads only during rendering.
            StateHasChanged();
        }

        /// <summary>
        /// Bound to the review section's button. It wraps the command call so the Button receives a
        /// Func of Task.
        /// </summary>
        public async Task GenerateCoverReviewCallback()
        {
            await RequestCoverReviewCallback();
        }

        /// <summary>
        /// Passes null because the cover review command takes no category.
        /// </summary>
        public Task RequestCoverReviewCallback()
        {
            return ViewModel.RequestCoverReviewCallbackCommand.ExecuteAsync(null);
        }

        public async Task GenerateHospitalRequestCallback()
        {
            await RequestHospitalCallback();
        }

        public Task RequestHospitalCallback()
        {
            return ViewModel.RequestHospitalCallbackCommand.ExecuteAsync(null);
        }

        public async Task GenerateExtrasRequestCallback()
        {
            await RequestExtrasCallback();
        }

        public Task RequestExtrasCallback()
        {
            return ViewModel.RequestExtrasCallbackCommand.ExecuteAsync(null);
        }

        /// <summary>
        /// Bound to the info pill under the hospital groups, whose id is whats-covered-button.
        /// </summary>
        public Task ViewHospitalInfo()
        {
            return ViewModel.ViewHospitalInfoCommand.ExecuteAsync(null);
        }

        /// <summary>
        /// ItemsProvider for the Virtualize list. Only the window the component asks for is
        /// materialised. For example, a request with StartIndex 20 and Count 10 over 45 limits
        /// returns items 20 to 29 with a total of 45, which Virtualize uses to size its scroll
        /// area.
        /// </summary>
        public async ValueTask<ItemsProviderResult<BenefitLimitSpeciality>> LoadBenefitLimits(ItemsProviderRequest request)
        {
            var benefits = ViewModel.BenefitLimits.Skip(request.StartIndex).Take(request.Count).ToList();
            // The total is counted on every call so the scroll size follows changes to the
            // collection.
            var count = ViewModel.BenefitLimits.Count();
            return new ItemsProviderResult<BenefitLimitSpeciality>(benefits, count);
        }

        /// <summary>
        /// Handles the header selector. The int is the PersonId parsed back from the string keys
        /// built in BuildCoverContent, and the view model switches the shown member.
        /// </summary>
        private void UpdateSelectedHeaderItem(int personid)
        {
            ViewModel.UpdateMemberOnWeb(personid);
        }

        /// <summary>
        /// The order matters. The base initialisation runs first, then the BenefitLimits change
        /// handler is attached. The search view model's PropertyChanged is attached before
        /// Initialize, so changes raised during initialisation are already observed.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Keeps the virtualized extras list in step when BenefitLimits is replaced or edited
            // after the first render.
            ViewModel.BenefitLimits.CollectionChanged += OnBenefitLimitCollectionChanged;

            if (CoverSearchViewModel != null)
            {
                // Only after the subscription does the search view model initialise and receive
                // its appearing notification.
                CoverSearchViewModel.PropertyChanged += ViewModel_PropertyChanged;
                await CoverSearchViewModel.Initialize();
                CoverSearchViewModel.ViewAppearing();
            }
        }

        /// <summary>
        /// Does nothing until the extras list has been captured. Before that, the provider reads
        /// the collection fresh on its first render, so no refresh is needed.
        /// </summary>
        private void OnBenefitLimitCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (_virtualBenefitList is not null)
            {
                _virtualBenefitList.RefreshDataAsync();
                // Re-renders the page as well, because the collection can change outside a UI
                // event, where no automatic render follows.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Hands the page's three fragments to BaseSearchPage. ShowCoverCallback decides whether
        /// the review block is shown as ExtraContent, and ShowSearch does the same for the search
        /// panel.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseSearchPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ShowExtraContent", ViewModel.ShowCoverCallback);
            builder.AddAttribute(3, "ShowSearchContent", ViewModel.ShowSearch);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildCoverContent);
            builder.AddAttribute(5, "SearchContent", (RenderFragment)BuildSearchContent);
            builder.AddAttribute(6, "ExtraContent", (RenderFragment)BuildReviewContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps the cover details in a content card. The per-person header selector is offered
        /// only when the membership has extras cover.
        /// </summary>
        private void BuildCoverContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentCard>(0);
            builder.AddAttribute(1, "Title", ViewModel.Title);
            // Builds a map from PersonId string to given name. A null Membership or People yields
            // null and no selector. Two people with the same PersonId would make ToDictionary
            // throw.
            builder.AddAttribute(2, "HeaderSelectorItems", ViewModel.HasExtrasCover
                ? ViewModel.Membership?.People?.ToDictionary(p => p.PersonId.ToString(), p => p.GivenName)
                : null);
            // The selected key uses the same PersonId string form as the selector dictionary, so
            // the card can match it.
            builder.AddAttribute(3, "SelectedHeaderItem", ViewModel.HasExtrasCover
                ? ViewModel.SelectedPerson?.PersonId.ToString()
                : null);
            // The card reports the selected key as an int, which goes to UpdateSelectedHeaderItem.
            builder.AddAttribute(4, "OnHeaderSelected", EventCallback.Factory.Create<int>(this, UpdateSelectedHeaderItem));
            builder.AddAttribute(5, "IsBusy", ViewModel.IsBusy);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildCoverCardContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the plan heading, an optional keyword pill with a clear button, and the Hospital
        /// and Extras tabs.
        /// </summary>
        private void BuildCoverCardContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "font-body cover-title");
            // Requires Plan, ProductRate and Product to be non-null whenever the card renders. The
            // product name fills the placeholder in the resource format string.
            builder.AddContent(2, string.Format(Resources.YourCoverProvidesTheFollowingBenefits, ViewModel.Plan.ProductRate.Product.Name));
            builder.CloseElement();

            // Shown only while a search filter is applied. The clear button runs
            // ClearSearchCommand to drop it.
            if (ViewModel.ShowSearchKeyword)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "search-keywords-container");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "keyword-pill font-caption-2");
                builder.AddContent(7, $"{Resources.Keyword}: {ViewModel.CoverSearchResult?.Keyword}");
                builder.CloseElement();
                builder.OpenComponent<Button>(8);
                builder.AddAttribute(9, "Title", "Clear filters");
                builder.AddAttribute(10, "IconLeft", AssetHelper.GetSvgImg("button_icon_clear", null, null, 15, 15));
                builder.AddAttribute(11, "Style", ButtonStyle.Pill);
                builder.AddAttribute(12, "WidthAuto", true);
                builder.AddAttribute(13, "Function", (Func<Task>)(() => ViewModel.ClearSearchCommand.ExecuteAsync(null)));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The tab menu is generic over CoverTab. Its ChildContent lambda uses its own builder,
            // so its sequence numbers start again at 0.
            builder.OpenComponent<TabMenu<CoverTab>>(14);
            builder.AddAttribute(15, "AriaLabel", "Benefit Type");
            // Reading CurrentCoverTab here runs the getter, so rendering itself can trigger the
            // extras refresh described on the property.
            builder.AddAttribute(16, "SelectedValue", CurrentCoverTab);
            // The new tab goes through the setter, which updates ShowExtras and may refresh the
            // extras list.
            builder.AddAttribute(17, "SelectedValueChanged", EventCallback.Factory.Create<CoverTab>(this, value => CurrentCoverTab = value));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabMenuItem<CoverTab>>(0);
                tabs.AddAttribute(1, "Title", Resources.Hospital);
                tabs.AddAttribute(2, "Value", CoverTab.Hospital);
                tabs.AddAttribute(3, "ChildContent", (RenderFragment)BuildHospitalTab);
                tabs.CloseComponent();

                tabs.OpenComponent<TabMenuItem<CoverTab>>(4);
                tabs.AddAttribute(5, "Title", Resources.Extras);
                tabs.AddAttribute(6, "Value", CoverTab.Extras);
                tabs.AddAttribute(7, "ChildContent", (RenderFragment)BuildExtrasTab);
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Without hospital cover, the tab shows a description, an optional callback button and any
        /// callback message. With hospital cover, it shows the included, restricted and excluded
        /// groups followed by the info section.
        /// </summary>
        private void BuildHospitalTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-content-layout");
            if (ViewModel.HasHospitalCover)
            {
                if (ViewModel.ShowIncluded)
                {
                    // Sequences 2, 3 and 4 become region sequences, so each group gets its own
                    // numbering space inside BuildClinicalCategoryGroup. Only the included group
                    // starts expanded and offers callbacks for included items.
                    BuildClinicalCategoryGroup(builder, 2, Resources.Included, "display_covered", "display_covered_minor",
                        ViewModel.IncludedCount, ViewModel.IncludedExpanded, true,
                        ViewModel.IncludedDescription, ViewModel.IncludedClinicalCategories, true);
                }
                if (ViewModel.ShowRestricted)
                {
                    BuildClinicalCategoryGroup(builder, 3, Resources.Restricted, "display_restricted", "display_restricted_minor",
                        ViewModel.RestrictedCount, ViewModel.RestrictedExpanded, false,
                        ViewModel.RestrictedDescription, ViewModel.RestrictedClinicalCategories, false);
                }
                if (ViewModel.ShowExcluded)
                {
                    BuildClinicalCategoryGroup(builder, 4, Resources.Excluded, "display_excluded", "display_excluded_minor",
                        ViewModel.ExcludedCount, ViewModel.ExcludedExpanded, false,
                        ViewModel.ExcludedDescription, ViewModel.ExcludedClinicalCategories, false);
                }
            }
            else
            {
                // The no-cover text is rendered through MarkdownLabel so the resource can carry
                // formatting.
                builder.OpenElement(5, "p");
                builder.AddAttribute(6, "class", "font-body");
                builder.OpenComponent<MarkdownLabel>(7);
                builder.AddAttribute(8, "Markdown", Resources.NoHospitalDescription);
                builder.CloseComponent();
                builder.CloseElement();

                // The button triggers the hospital callback command. Its result message appears
                // below once HospitalCallbackMessage is non-blank.
                if (ViewModel.ShowHospitalCallbackButton)
                {
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "callback-button-container");
                    builder.OpenComponent<Button>(11);
                    builder.AddAttribute(12, "Title", Resources.RequestACallBack);
                    builder.AddAttribute(13, "Style", ButtonStyle.Primary);
                    builder.AddAttribute(14, "WidthAuto", true);
                    builder.AddAttribute(15, "Function", (Func<Task>)GenerateHospitalRequestCallback);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                if (!string.IsNullOrWhiteSpace(ViewModel.HospitalCallbackMessage))
                {
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "id", "hospital-callback-message");
                    builder.AddAttribute(18, "class", "callback-message-container font-subheadline center-text");
                    builder.AddContent(19, ViewModel.HospitalCallbackMessage);
                    builder.CloseElement();
                }
            }

            // This wrapper is emitted even without hospital cover, in which case it is empty.
            builder.OpenElement(20, "div");
            if (ViewModel.HasHospitalCover)
            {
                builder.OpenComponent<Button>(21);
                builder.AddAttribute(22, "Title", Resources.WhatIsAndIsntCoveredByMyHospitalCover);
                builder.AddAttribute(23, "IconLeft", AssetHelper.GetSvgImg("button_icon_info", null, null, 16, 16));
                builder.AddAttribute(24, "Style", ButtonStyle.Pill);
                builder.AddAttribute(25, "WidthAuto", true);
                builder.AddAttribute(26, "Function", (Func<Task>)ViewHospitalInfo);
                builder.AddAttribute(27, "Id", "whats-covered-button");
                builder.CloseComponent();

                if (ViewModel.ShowAmbulanceDisclaimer)
                {
                    builder.OpenElement(28, "p");
                    builder.AddContent(29, Resources.AmbulanceDisclaimer);
                    builder.CloseElement();
                }

                // The terms text is inserted as a MarkupString, so its HTML is rendered as markup
                // rather than shown as encoded text.
                if (ViewModel.HasHospitalTermsAndConditions)
                {
                    builder.OpenElement(30, "div");
                    builder.AddAttribute(31, "class", "formatted-content");
                    builder.AddContent(32, (MarkupString)ViewModel.HospitalTermsAndConditions.Text);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one collapsible group with a count badge, an explanation bubble and one nested
        /// accordion per clinical category. The isIncluded flag is passed through to the detail
        /// rendering to choose its callback rules.
        /// </summary>
        private void BuildClinicalCategoryGroup(RenderTreeBuilder builder, int sequence, string title, string icon, string categoryIcon,
            int count, bool isExpanded, bool startExpanded, string description, IEnumerable<ClinicalCategory> categories, bool isIncluded)
        {
            // The region lets every group reuse sequences 0 to 9 without colliding with its
            // siblings in the hospital tab.
            builder.OpenRegion(sequence);
            builder.OpenComponent<Accordion>(0);
            builder.AddAttribute(1, "Title", title);
            builder.AddAttribute(2, "IconLeft", AssetHelper.GetSvgImg(icon, null, null, null, null));
            builder.AddAttribute(3, "Theme", AccordionTheme.None);
            builder.AddAttribute(4, "ShowCount", true);
            builder.AddAttribute(5, "Count", count);
            // StartExpanded is added only when it is true. Otherwise the Accordion's own default
            // applies, while IsExpanded carries the view model's current state.
            if (startExpanded)
                builder.AddAttribute(6, "StartExpanded", true);
            builder.AddAttribute(7, "IsExpanded", isExpanded);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "p");
                content.AddAttribute(1, "class", "content-bubble font-subheadline");
                content.AddContent(2, description);
                content.CloseElement();

                // A null or empty category list renders just the description bubble.
                if (categories != null && categories.Any())
                {
                    foreach (var category in categories)
                    {
                        content.OpenComponent<Accordion>(3);
                        content.AddAttribute(4, "Title", category.Name);
                        content.AddAttribute(5, "ButtonId", $"button_{category.Code}");
                        content.AddAttribute(6, "IconLeft", AssetHelper.GetSvgImg(categoryIcon, null, null, null, null));
                        content.AddAttribute(7, "Theme", AccordionTheme.None);
                        // Expanding a category runs the details command with that category,
                        // captured per loop iteration by foreach.
                        content.AddAttribute(8, "OnExpandedAction", (Action)(() => ViewModel.ViewClinicalCategoryDetailsCommand.Execute(category)));
                        // The button id set here is the target of the focus call in
                        // GenerateRequestCallback.
                        content.AddAttribute(9, "ChildContent", (RenderFragment)(details => BuildClinicalCategoryDetails(details, category, isIncluded)));
                        content.CloseComponent();
                    }
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the category description, then a callback option that depends on the group. For an
        /// included category, both ShowClinicalCategoryCallbackButton and
        /// AllowIncludedHospitalCoverCallback must be true. For other categories only the first
        /// flag is needed, and a prompt line is added.
        /// </summary>
        private void BuildClinicalCategoryDetails(RenderTreeBuilder builder, ClinicalCategory category, bool isIncluded)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "font-subheadline-muted");
            // The description is inserted as a MarkupString, so HTML in it renders as markup.
            builder.AddContent(2, (MarkupString)category.Description);
            builder.CloseElement();

            if (isIncluded)
            {
                if (ViewModel.ShowClinicalCategoryCallbackButton && ViewModel.AllowIncludedHospitalCoverCallback)
                {
                    builder.OpenComponent<Button>(3);
                    builder.AddAttribute(4, "Title", Resources.RequestACallBack);
                    builder.AddAttribute(5, "Style", ButtonStyle.Pill);
                    builder.AddAttribute(6, "WidthAuto", true);
                    builder.AddAttribute(7, "Function", (Func<Task>)(() => GenerateRequestCallback(category)));
                    builder.CloseComponent();
                }
            }
            else if (ViewModel.ShowClinicalCategoryCallbackButton)
            {
                // This path is reached only for categories outside the included group.
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "font-subheadline-muted");
                builder.AddContent(10, Resources.WantToDiscussGettingCoverageForThis);
                builder.CloseElement();
                builder.OpenComponent<Button>(11);
                builder.AddAttribute(12, "Title", Resources.RequestACallBack);
                builder.AddAttribute(13, "Style", ButtonStyle.Pill);
                builder.AddAttribute(14, "WidthAuto", true);
                builder.AddAttribute(15, "Function", (Func<Task>)(() => GenerateRequestCallback(category)));
                builder.CloseComponent();
            }

            // HasCallback on the category decides whether the shared
            // ClinicalCategoryCallbackMessage appears under it.
            if (category.HasCallback)
            {
                builder.OpenElement(16, "p");
                builder.AddAttribute(17, "class", "callback-message-container font-subheadline center-text");
                builder.AddContent(18, ViewModel.ClinicalCategoryCallbackMessage);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// With extras cover, shows the virtualized list of specialities followed by disclaimers.
        /// Without it, shows a description, an optional callback button and any callback message.
        /// </summary>
        private void BuildExtrasTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-content-layout");
            if (ViewModel.HasExtrasCover)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "benefits__container");
                // Virtualize pulls items through LoadBenefitLimits instead of receiving the whole
                // collection, and it shows the placeholder for rows not yet loaded.
                builder.OpenComponent<Virtualize<BenefitLimitSpeciality>>(4);
                builder.AddAttribute(5, "ItemsProvider", (ItemsProviderDelegate<BenefitLimitSpeciality>)LoadBenefitLimits);
                builder.AddAttribute(6, "Placeholder", (RenderFragment<PlaceholderContext>)(context => placeholder =>
                {
                    placeholder.AddMarkupContent(0, "<p>Loading...</p>");
                }));
                builder.AddAttribute(7, "ItemContent", (RenderFragment<BenefitLimitSpeciality>)(benefit => item =>
                {
                    item.OpenElement(0, "div");
                    item.AddAttribute(1, "class", "benefits__button-container");
                    item.OpenComponent<ListItemButton>(2);
                    item.AddAttribute(3, "Label", benefit.Name);
                    // The icon path comes from SpecialtyIconHelper for this speciality. Clicking
                    // the row runs ViewSpecialityCommand with it.
                    item.AddAttribute(4, "Icon", AssetHelper.GetSvgPath(SpecialtyIconHelper.GetIcon(benefit, null)));
                    item.AddAttribute(5, "Function", (Func<Task>)(() => ViewModel.ViewSpecialityCommand.ExecuteAsync(benefit)));
                    item.CloseComponent();
                    item.CloseElement();
                }));
                // Captures the Virtualize instance so the tab setter and the collection handler
                // can call RefreshDataAsync on it.
                builder.AddComponentReferenceCapture(8, component => _virtualBenefitList = (Virtualize<BenefitLimitSpeciality>)component);
                builder.CloseComponent();
                builder.CloseElement();

                if (ViewModel.ShowAmbulanceDisclaimer)
                {
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "font-subheadline-muted disclaimer-margin");
                    builder.AddContent(11, Resources.AmbulanceDisclaimer);
                    builder.CloseElement();
                }

                // A blank ProductWebpage gives only the waiting periods note. Otherwise the note
                // is followed by a link to the product page.
                if (string.IsNullOrWhiteSpace(ViewModel.ProductWebpage))
                {
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "font-subheadline-muted disclaimer-margin");
                    builder.AddContent(14, Resources.SubjectToWaitingPeriods);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "font-subheadline-muted disclaimer-margin");
                    builder.AddContent(17, Resources.SubjectToWaitingPeriods);
                    builder.AddContent(18, " ");
                    builder.AddContent(19, Resources.ForFurtherInformationPleaseSee);
                    // The link opens in a new tab with rel noopener and noreferrer, so the opened
                    // page gets no handle on this window.
                    builder.OpenElement(20, "a");
                    builder.AddAttribute(21, "href", ViewModel.ProductWebpage);
                    builder.AddAttribute(22, "target", "_blank");
                    builder.AddAttribute(23, "rel", "noopener noreferrer nofollow");
                    builder.AddContent(24, Resources.ProductDescription);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(25, "p");
                builder.AddAttribute(26, "class", "font-body");
                builder.AddContent(27, Resources.NoExtrasDescription);
                builder.CloseElement();

                // This mirrors the hospital no-cover path but uses the extras flag, command and
                // message.
                if (ViewModel.ShowExtrasCallbackButton)
                {
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "callback-button-container");
                    builder.OpenComponent<Button>(30);
                    builder.AddAttribute(31, "Title", Resources.RequestACallBack);
                    builder.AddAttribute(32, "Style", ButtonStyle.Primary);
                    builder.AddAttribute(33, "WidthAuto", true);
                    builder.AddAttribute(34, "Function", (Func<Task>)GenerateExtrasRequestCallback);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                if (!string.IsNullOrWhiteSpace(ViewModel.ExtrasCallbackMessage))
                {
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "id", "extras-callback-message");
                    builder.AddAttribute(37, "class", "callback-message-container font-subheadline center-text");
                    builder.AddContent(38, ViewModel.ExtrasCallbackMessage);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders nothing when no CoverSearchViewModel was injected. Otherwise it renders a
        /// collapsible search form labelled by its heading through the per-instance id.
        /// </summary>
        private void BuildSearchContent(RenderTreeBuilder builder)
        {
            if (CoverSearchViewModel != null)
            {
                builder.OpenElement(0, "section");
                builder.AddAttribute(1, "role", "search");
                builder.AddAttribute(2, "aria-labelledby", $"title_{UniqueId}");
                builder.OpenComponent<EditForm>(3);
                builder.AddAttribute(4, "Model", _model);
                // The form has no fields to validate, so submitting it with the submit button runs
                // Search.
                builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Search));
                builder.AddAttribute(6, "class", "horizontal-center");
                builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenElement(0, "div");
                    form.AddAttribute(1, "class", "search__top-container");
                    // The click handler sits on the whole header row, so a click anywhere on it,
                    // including the arrow button, toggles the collapsed state.
                    form.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, collapseBtnClicked));
                    form.OpenElement(3, "div");
                    form.AddAttribute(4, "class", "search__icon-div");
                    form.OpenComponent<SvgImage>(5);
                    form.AddAttribute(6, "Id", "icon_search");
                    form.AddAttribute(7, "ClassName", "center margin-auto");
                    form.AddAttribute(8, "Height", (int?)22);
                    form.AddAttribute(9, "Width", (int?)22);
                    form.CloseComponent();
                    form.CloseElement();
                    form.OpenElement(10, "h2");
                    form.AddAttribute(11, "id", $"title_{UniqueId}");
                    form.AddAttribute(12, "class", "search__title font-title-2");
                    form.AddContent(13, CoverSearchViewModel.Title);
                    form.CloseElement();
                    form.AddMarkupContent(14, "<div class=\"search__placeholder1\"></div>");
                    form.OpenElement(15, "div");
                    form.AddAttribute(16, "class", "search__arrow-div");
                    form.OpenElement(17, "button");
                    form.AddAttribute(18, "type", "button");
                    form.OpenComponent<SvgImage>(19);
                    // The arrow points down when the panel is collapsed and up when it is open.
                    form.AddAttribute(20, "Id", IsSearchCollapsed ? "ui_reveal_arrow_down" : "ui_reveal_arrow_up");
                    form.AddAttribute(21, "Height", (int?)24);
                    form.AddAttribute(22, "Width", (int?)24);
                    form.CloseComponent();
                    form.CloseElement();
                    form.CloseElement();
                    form.CloseElement();

                    form.OpenElement(23, "div");
                    form.AddAttribute(24, "role", "region");
                    form.AddAttribute(25, "aria-live", "polite");
                    // Collapsing swaps CSS classes rather than removing the inputs, so the typed
                    // keyword is kept.
                    form.AddAttribute(26, "class", IsSearchCollapsed ? "hide-bottom" : "show-bottom");
                    form.OpenElement(27, "div");
                    form.AddAttribute(28, "class", "search__bottom-container");
                    form.OpenElement(29, "div");
                    form.AddAttribute(30, "class", "search__input-container");
                    form.OpenElement(31, "div");
                    form.AddAttribute(32, "class", "search__keyword-div");
                    form.OpenComponent<TextField>(33);
                    form.AddAttribute(34, "Label", Resources.Keyword);
                    form.AddAttribute(35, "DataList", CoverSearchViewModel.Hints);
                    form.AddAttribute(36, "Value", CoverSearchViewModel.SearchText);
                    // Two-way binding: the field shows SearchText, and each change writes back to
                    // the search view model.
                    form.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => CoverSearchViewModel.SearchText = value));
                    form.CloseComponent();
                    form.CloseElement();
                    form.CloseElement();
                    form.OpenElement(38, "div");
                    form.AddAttribute(39, "class", "search__searchBtn-div");
                    form.OpenComponent<Button>(40);
                    form.AddAttribute(41, "Title", Resources.SearchYourCover);
                    form.AddAttribute(42, "Style", ButtonStyle.Primary);
                    // Marked as the submit button, so it submits the EditForm and leads to Search.
                    form.AddAttribute(43, "IsSubmit", true);
                    form.CloseComponent();
                    form.CloseElement();
                    form.CloseElement();
                    form.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The review block shown as ExtraContent. Its button is gated by
        /// ShowHospitalCallbackButton but runs the cover review command.
        /// </summary>
        private void BuildReviewContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "review-cover-message-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "font-body-medium");
            builder.AddContent(4, Resources.WantToReviewYourHealthCover);
            builder.CloseElement();
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "font-subheadline-muted");
            builder.AddContent(7, Resources.RequestACallHospitalCover);
            builder.CloseElement();

            if (ViewModel.ShowHospitalCallbackButton)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "callback-button-container");
                builder.OpenComponent<Button>(10);
                builder.AddAttribute(11, "Title", Resources.RequestACallBack);
                builder.AddAttribute(12, "Style", ButtonStyle.Secondary);
                builder.AddAttribute(13, "Function", (Func<Task>)GenerateCoverReviewCallback);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Reports the outcome in the same HospitalCallbackMessage used by the hospital tab,
            // under the same element id.
            if (!string.IsNullOrWhiteSpace(ViewModel.HospitalCallbackMessage))
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "id", "hospital-callback-message");
                builder.AddAttribute(16, "class", "callback-message-container font-subheadline center-text");
                builder.AddContent(17, ViewModel.HospitalCallbackMessage);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        #region Search
        /// <summary>
        /// Starts expanded. It is toggled only by clicks on the search header.
        /// </summary>
        public bool IsSearchCollapsed { get; set; } = false;
        /// <summary>
        /// Resolves the typed text to a search result and filters the cover only when it has a
        /// non-blank keyword. A blank keyword or a null result leaves the current view unchanged.
        /// </summary>
        private async Task Search()
        {
            var SearchResult = CoverSearchViewModel.GetSearchResult(CoverSearchViewModel.SearchText);
            if (!string.IsNullOrWhiteSpace(SearchResult?.Keyword))
            {
                await ViewModel.FilterWithSearchResult(SearchResult);
                // Re-renders so the keyword pill and the filtered categories show.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Flips the flag that picks the arrow icon and the hide-bottom or show-bottom class on the
        /// next render.
        /// </summary>
        private void collapseBtnClicked()
        {
            IsSearchCollapsed = !IsSearchCollapsed;
        }
    }
    #endregion
}
