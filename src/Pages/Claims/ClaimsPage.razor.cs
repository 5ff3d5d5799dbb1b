/*
 * Renders the claims search page at /claims and loads claims one page at a time from the data
 * service. A BaseSearchPage hosts two parts: a search panel whose command is Search, and a content
 * card that shows one of three things: a private-person notice, an empty state, or a virtualized
 * claim list. Virtualize asks LoadClaims for each window of rows; LoadClaims builds
 * ClaimSearchParams from the view model filters and records whether the search found anything in
 * _hasClaims and _hasAnyClaims. Those flags choose what the next render shows. Search clears
 * _hasClaims and tells the captured Virtualize to fetch again.
 */
using Fusion.MobileHealthFund.Core.Models;
using System;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fusion.MobileHealthFund.Core;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using System.Collections.Generic;
using System.Linq;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;

namespace MobileHealthFund.Web.Pages.Claims
{
    [Layout(typeof(MenuLayout))]
    [Route("/claims")]
    public class ClaimsPage : ViewModelComponent<ClaimSearchViewModel>
    {
        /// <summary>
        /// Added as a bare attribute to each element this page builds by hand, so the page's
        /// isolated CSS selectors match them; it must equal the scope attribute those styles were
        /// generated with.
        /// </summary>
        private const string ScopeId = "b-b57tdqukjx";

        [Inject]
        private IDataService DataService { get; set; }

        /// <summary>
        /// Filled by the reference capture in the list branch of the render. Stays null until that
        /// branch has rendered at least once.
        /// </summary>
        private Virtualize<Claim> _virtualList;

        /// <summary>
        /// True while LoadClaims is fetching. It keeps the empty state hidden and stops
        /// ViewSubmitClaim from navigating.
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// The person the latest load was made for, captured when LoadClaims starts. The card
        /// header follows this value, not the live selection.
        /// </summary>
        private Person _searchResultsPerson;

        /// <summary>
        /// Null means no page has finished loading since the last Search. After that, the first
        /// response's total sets it to true (claims found) or false (none).
        /// </summary>
        private bool? _hasClaims;
        /// <summary>
        /// Set to true once any search has returned claims and never cleared here. It separates
        /// "nothing matches this filter" from "no claim history at all".
        /// </summary>
        private bool _hasAnyClaims;

        /// <summary>
        /// The tree is built by hand, and every call site has its own fixed sequence number.
        /// Blazor's diff matches frames by these numbers, so they must stay constant and unique and
        /// must not be computed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseSearchPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ChildContent", new RenderFragment(BuildClaimsContent));
            builder.AddAttribute(97, "SearchContent", (RenderFragment)(searchBuilder =>
            {
                searchBuilder.OpenComponent<BaseSearch>(98);
                searchBuilder.AddAttribute(99, "ClaimSearchViewModel", ViewModel);
                // Passing Search as the panel's command means each search resets the result flags
                // and reloads the list.
                searchBuilder.AddAttribute(100, "SearchCommand", new Func<Task>(Search));
                searchBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildClaimsContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentCard>(3);
            builder.AddAttribute(4, "Title", Resources.Claims);
            builder.AddAttribute(5, "ContentPaddingDisabled", true);
            builder.AddAttribute(6, "SelectedHeaderItem", _searchResultsPerson?.PersonId.ToString());
            // Holds only the covered person whose id matches _searchResultsPerson, keyed by id
            // string with the given name as value. It is null when the membership or
            // covered-people list is null and empty when no person was searched. ToDictionary
            // throws if two covered people share an id.
            builder.AddAttribute(7, "HeaderSelectorItems", ViewModel.Membership?.CoveredPeople?
                .Where(p => p.PersonId == _searchResultsPerson?.PersonId)
                .ToDictionary(p => p.PersonId.ToString(), p => p.GivenName));
            builder.AddAttribute(8, "IsBusy", ((BaseViewModel)ViewModel).IsBusy);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                var isPrivatePerson = ViewModel.SelectedPerson != null && ViewModel.SelectedPerson.IsPrivate;

                contentBuilder.OpenElement(10, "div");
                // The container id changes to no-claims-container for the private notice and for
                // the empty states. While _hasClaims is null, the claims-container id is used.
                contentBuilder.AddAttribute(11, "id", (_hasClaims.HasValue && !_hasClaims.Value) || isPrivatePerson ? "no-claims-container" : "claims-container");
                contentBuilder.AddAttribute(12, ScopeId);

                if (isPrivatePerson)
                {
                    contentBuilder.OpenElement(13, "div");
                    contentBuilder.AddAttribute(14, "class", "empty");
                    contentBuilder.AddAttribute(15, ScopeId);
                    contentBuilder.OpenElement(16, "div");
                    contentBuilder.AddAttribute(17, "class", "img-div");
                    contentBuilder.AddAttribute(18, ScopeId);
                    contentBuilder.OpenComponent<SvgImage>(19);
                    contentBuilder.AddAttribute(20, "Id", "content_header_private");
                    contentBuilder.AddAttribute(21, "Width", (int?)80);
                    contentBuilder.AddAttribute(22, "Height", (int?)80);
                    contentBuilder.AddAttribute(23, "ClassName", "horizontal-center");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(25, "\n                        ");
                    contentBuilder.OpenComponent<MarkdownLabel>(26);
                    contentBuilder.AddAttribute(27, "Markdown", Resources.ClaimsPrivateMessage);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                }
                else if (!_isBusy && _hasClaims.HasValue && !_hasClaims.Value)
                {
                    // If some earlier search found claims, only the current filter is empty, so a
                    // filter message is shown instead of the first-time prompt.
                    if (_hasAnyClaims)
                    {
                        contentBuilder.OpenElement(28, "div");
                        contentBuilder.AddAttribute(29, "class", "empty");
                        contentBuilder.AddAttribute(30, ScopeId);
                        contentBuilder.OpenElement(31, "div");
                        contentBuilder.AddAttribute(32, "class", "img-div");
                        contentBuilder.AddAttribute(33, ScopeId);
                        contentBuilder.OpenComponent<SvgImage>(34);
                        contentBuilder.AddAttribute(35, "Height", (int?)80);
                        contentBuilder.AddAttribute(36, "Width", (int?)80);
                        contentBuilder.AddAttribute(37, "Id", "content_claims");
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                        contentBuilder.AddMarkupContent(38, "\n                                ");
                        contentBuilder.OpenElement(39, "div");
                        contentBuilder.AddAttribute(40, "class", "font-body empty-color");
                        contentBuilder.AddAttribute(41, ScopeId);
                        contentBuilder.AddContent(42, Resources.NoClaimsFilter);
                        contentBuilder.CloseElement();
                        contentBuilder.CloseElement();
                    }
                    else
                    {
                        contentBuilder.OpenElement(43, "div");
                        contentBuilder.AddAttribute(44, "class", "empty");
                        contentBuilder.AddAttribute(45, ScopeId);

                        // One 24 by 24 arrow icon is shared by whichever of the two buttons below
                        // gets rendered.
                        SvgImg arrowIcon = AssetHelper.GetSvgImg("ui_link_arrow", null, null, 24, 24);

                        // These two branches match the two targets in ViewSubmitClaim: the
                        // how-to-claim help page when help is visible, the start-claiming intro
                        // when it is not.
                        if (ViewModel.HelpVisible)
                        {
                            contentBuilder.OpenElement(46, "div");
                            contentBuilder.AddAttribute(47, "class", "img-div");
                            contentBuilder.AddAttribute(48, ScopeId);
                            contentBuilder.OpenElement(49, "img");
                            contentBuilder.AddAttribute(50, "width", "80");
                            contentBuilder.AddAttribute(51, "height", "80");
                            contentBuilder.AddAttribute(52, "src", AssetHelper.GetSvgPath("content_how_to_claim"));
                            contentBuilder.AddAttribute(53, ScopeId);
                            contentBuilder.CloseElement();
                            contentBuilder.CloseElement();
                            contentBuilder.AddMarkupContent(54, "\n                                    ");
                            contentBuilder.OpenElement(55, "div");
                            contentBuilder.AddAttribute(56, "class", "font-body empty-color preline");
                            contentBuilder.AddAttribute(57, ScopeId);
                            contentBuilder.AddContent(58, Resources.YouDoNotHaveAnyClaimHistory);
                            contentBuilder.CloseElement();
                            contentBuilder.OpenComponent<Button>(59);
                            contentBuilder.AddAttribute(60, "IconRight", (IImage)arrowIcon);
                            contentBuilder.AddAttribute(61, "title", Resources.FindOutHowToClaim);
                            contentBuilder.AddAttribute(62, "Function", new Func<Task>(ViewSubmitClaim));
                            contentBuilder.AddAttribute(63, "style", ButtonStyle.Arrow);
                            contentBuilder.AddAttribute(64, "IconClass", "icon-input");
                            contentBuilder.CloseComponent();
                        }
                        else
                        {
                            contentBuilder.OpenElement(65, "div");
                            contentBuilder.AddAttribute(66, "class", "img-div");
                            contentBuilder.AddAttribute(67, ScopeId);
                            contentBuilder.OpenElement(68, "img");
                            contentBuilder.AddAttribute(69, "width", "80");
                            contentBuilder.AddAttribute(70, "height", "80");
                            contentBuilder.AddAttribute(71, "src", AssetHelper.GetSvgPath("content_claims"));
                            contentBuilder.AddAttribute(72, ScopeId);
                            contentBuilder.CloseElement();
                            contentBuilder.CloseElement();
                            contentBuilder.AddMarkupContent(73, "\n                                    ");
                            contentBuilder.OpenElement(74, "div");
                            contentBuilder.AddAttribute(75, "class", "font-body empty-color preline");
                            contentBuilder.AddAttribute(76, ScopeId);
                            contentBuilder.AddContent(77, Resources.YouDoNotHaveAnyClaimHistoryNoHelpPageDashboard);
                            contentBuilder.CloseElement();
                            contentBuilder.OpenComponent<Button>(78);
                            contentBuilder.AddAttribute(79, "IconRight", (IImage)arrowIcon);
                            contentBuilder.AddAttribute(80, "title", Resources.StartClaiming);
                            contentBuilder.AddAttribute(81, "Function", new Func<Task>(ViewSubmitClaim));
                            contentBuilder.AddAttribute(82, "style", ButtonStyle.Arrow);
                            contentBuilder.AddAttribute(83, "IconClass", "icon-input");
                            contentBuilder.CloseComponent();
                        }

                        contentBuilder.CloseElement();
                    }
                }
                else
                {
                    // Virtualize requests only the visible window through LoadClaims. Rows not
                    // loaded yet show as busy ClaimCell placeholders.
                    contentBuilder.OpenComponent<Virtualize<Claim>>(84);
                    contentBuilder.AddAttribute(85, "ItemsProvider", new ItemsProviderDelegate<Claim>(LoadClaims));
                    contentBuilder.AddAttribute(86, "Placeholder", (RenderFragment<PlaceholderContext>)(placeholder => cellBuilder =>
                    {
                        cellBuilder.OpenComponent<ClaimCell>(87);
                        cellBuilder.AddAttribute(88, "IsBusy", true);
                        cellBuilder.CloseComponent();
                    }));
                    contentBuilder.AddAttribute(89, "ItemContent", (RenderFragment<Claim>)(claim => cellBuilder =>
                    {
                        cellBuilder.OpenElement(90, "div");
                        cellBuilder.AddAttribute(91, "class", "claim-widget-tr");
                        cellBuilder.AddAttribute(92, ScopeId);
                        cellBuilder.OpenComponent<ClaimCell>(93);
                        cellBuilder.AddAttribute(94, "Claim", claim);
                        cellBuilder.AddAttribute(95, "ViewClaimCommand", ViewModel.ViewClaimCommand);
                        cellBuilder.CloseComponent();
                        cellBuilder.CloseElement();
                    }));
                    // Keeps the instance so Search can call RefreshDataAsync on it.
                    contentBuilder.AddComponentReferenceCapture(96, component => _virtualList = (Virtualize<Claim>)component);
                    contentBuilder.CloseComponent();
                }

                contentBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Called by Virtualize for each window it needs, with the start index, count and a
        /// cancellation token.
        /// </summary>
        private async ValueTask<ItemsProviderResult<Claim>> LoadClaims(ItemsProviderRequest request)
        {
            _isBusy = true;
            _searchResultsPerson = ViewModel.SelectedPerson;
            // Re-renders before the fetch so the busy state and header person show while the
            // request is pending.
            StateHasChanged();

            // A private person gets an empty result with a total of 0 and the service is never
            // called. _hasClaims is left as it was.
            if (ViewModel.SelectedPerson?.IsPrivate == true)
            {
                _isBusy = false;
                return new ItemsProviderResult<Claim>(new List<Claim>(), 0);
            }

            ClaimSearchParams searchParams = new()
            {
                claimTypeCode = ViewModel.SelectedType?.Code,
                personId = ViewModel.SelectedPerson?.PersonId,
            };

            // LastSixMonths and PastYear count back from today and set no upper bound. CustomYear
            // uses both custom dates. Any other value leaves both dates as the initializer left
            // them.
            switch (ViewModel.ClaimDateSearchType)
            {
                case DateSearchType.LastSixMonths:
                    searchParams.dateFrom = DateTime.Today.AddMonths(-6);
                    searchParams.dateTo = null;
                    break;
                case DateSearchType.PastYear:
                    searchParams.dateFrom = DateTime.Today.AddMonths(-12);
                    searchParams.dateTo = null;
                    break;
                case DateSearchType.CustomYear:
                    searchParams.dateFrom = ViewModel.CustomServiceFromDate;
                    searchParams.dateTo = ViewModel.CustomServiceToDate;
                    break;
            }

            // Maps the Virtualize window straight onto paging. For example, StartIndex 20 with
            // Count 10 gives skip 20 and take 10. includeCount asks for the total that sizes the
            // scroll area.
            searchParams.take = request.Count;
            searchParams.skip = request.StartIndex;
            searchParams.includeCount = true;

            // ConfigureAwait(true) resumes on the component's context, which the StateHasChanged
            // call below requires.
            var claimsListResponse = await DataService
                .GetClaims(searchParams, request.CancellationToken)
                .ConfigureAwait(true);

            // Only the first response after a reset decides _hasClaims, and later pages leave it
            // unchanged. A total of 0 sets it to false, and the next render replaces the list with
            // the empty state.
            if (_hasClaims == null)
            {
                _hasClaims = claimsListResponse.totalCount > 0;
            }

            // Once any search finds claims, _hasAnyClaims stays true for the life of the page.
            if (_hasClaims == true)
            {
                _hasAnyClaims = true;
            }

            _isBusy = false;

            StateHasChanged();

            Console.WriteLine($"Claims total: {claimsListResponse.totalCount}");

            // If the service returns no total, 10 is used as the item count, so Virtualize sizes
            // the list for ten rows.
            return new ItemsProviderResult<Claim>(items: claimsListResponse.items, totalItemCount: claimsListResponse.totalCount ?? 10);
        }

        /// <summary>
        /// Opens the claim view with the claim and a true flag. A null claim does nothing.
        /// </summary>
        private async Task ViewClaim(Claim claim)
        {
            if (claim != null)
            {
                await NavigationService.Navigate<ClaimViewModel, (Claim, bool)>((claim, true));
            }
        }

        /// <summary>
        /// The function behind both empty-state buttons. It re-checks the empty-state condition so
        /// the target matches what is on screen: help or the add-claim intro when empty, otherwise
        /// the claims view. While busy, nothing happens.
        /// </summary>
        private async Task ViewSubmitClaim()
        {
            var isPrivatePerson = ViewModel.SelectedPerson != null && ViewModel.SelectedPerson.IsPrivate;
            if (!_isBusy && _hasClaims.HasValue && !_hasClaims.Value && !isPrivatePerson)
            {
                if (ViewModel.HelpVisible)
                {
                    await NavigationService.Navigate<HelpViewModel, bool>(true);
                }
                else
                {
                    await NavigationService.Navigate<Fusion.MobileHealthFund.Core.ViewModels.AddClaim.IntroViewModel>();
                }
            }
            else if (!_isBusy)
            {
                await NavigationService.Navigate<ClaimsViewModel>();
            }
        }

        /// <summary>
        /// Clearing _hasClaims first lets the next first page decide it again and brings the
        /// Virtualize branch back if the empty state was showing. If no list has rendered yet, the
        /// refresh is skipped and only the re-render happens.
        /// </summary>
        private async Task Search()
        {
            _hasClaims = null;
            await (_virtualList?.RefreshDataAsync() ?? Task.CompletedTask);
            StateHasChanged();
        }
    }
}
