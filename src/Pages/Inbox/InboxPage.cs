/*
 * Shows the inbox as a search page: a card holding a virtualized message list that pulls pages
 * from the data service on demand, plus a search panel that triggers a reload. LoadMessages is the
 * list's item provider; it builds the date range from the view model, records whether the result
 * is empty and toggles a busy flag around the fetch. Search clears that emptiness state and makes
 * the captured list refetch, so the next load decides again between the list and the empty block.
 * Choosing a message navigates to its detail view with the message already loaded.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web.Virtualization;

using Xamarin.Essentials;

using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels;

using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;

using MvvmCross.ViewModels;

namespace MobileHealthFund.Web.Pages.Inbox
{
    using Models = Fusion.MobileHealthFund.Core.Models;

    [Layout(typeof(MenuLayout))]
	[Route("/inbox")]
    public class InboxPage : ViewModelComponent<InboxSearchViewModel>
    {
        #region Private properties
		[Inject] IDataService DataService { get; set; }

        private const string ScopeId = "b-k4l0z8eued";

        /// <summary>
        /// Captured from the rendered Virtualize component; Search relies on it, so it needs an
        /// earlier render in which the list was shown.
        /// </summary>
        private Virtualize<Models.InboxMessage> _virtualList = null;
        /// <summary>
        /// Null means unknown since the last search; the first load after that sets it, and later
        /// page loads leave it unchanged.
        /// </summary>
        private bool? _hasMessages;
        /// <summary>
        /// Set once any load finds messages and never cleared, so a later empty result shows the
        /// filter message instead of the empty-inbox message.
        /// </summary>
        private bool _hasAnyMessages;
        /// <summary>
        /// True while a load is in flight; during that time the list stays rendered even if the
        /// last result was empty.
        /// </summary>
        private bool _isBusy;
        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseSearchPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<BaseContentCard>(3);
                cardBuilder.AddAttribute(4, "Title", Resources.Inbox);
                cardBuilder.AddAttribute(5, "ContentPaddingDisabled", true);
                cardBuilder.AddAttribute(6, "IsBusy", ((BaseViewModel)ViewModel).IsBusy);
                cardBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    // Empty only once a load has reported no messages; null renders the list so
                    // its provider can run and find out.
                    bool isEmpty = _hasMessages.HasValue && !_hasMessages.Value;

                    contentBuilder.OpenElement(8, "div");
                    contentBuilder.AddAttribute(9, "class", isEmpty ? "no-inbox-messages-container" : "inbox-container");
                    contentBuilder.AddAttribute(10, ScopeId);

                    // Example: a search with no matches leaves _hasMessages false and _isBusy
                    // false, so the empty block replaces the list.
                    if (!_isBusy && isEmpty)
                    {
                        RenderEmpty(contentBuilder, _hasAnyMessages ? Resources.NoInboxMessagesFilter : Resources.InboxMessagesEmpty);
                    }
                    else
                    {
                        // Virtualize asks LoadMessages only for the visible range and shows a busy
                        // InboxCell for rows not yet loaded.
                        contentBuilder.OpenComponent<Virtualize<Models.InboxMessage>>(45);
                        contentBuilder.AddAttribute(46, "ItemsProvider", new ItemsProviderDelegate<Models.InboxMessage>(LoadMessages));
                        contentBuilder.AddAttribute(47, "Placeholder", (RenderFragment<PlaceholderContext>)(placeholder => placeholderBuilder =>
                        {
                            placeholderBuilder.OpenComponent<InboxCell>(48);
                            placeholderBuilder.AddAttribute(49, "IsBusy", true);
                            placeholderBuilder.CloseComponent();
                        }));
                        contentBuilder.AddAttribute(50, "ItemContent", (RenderFragment<Models.InboxMessage>)(message => itemBuilder =>
                        {
                            itemBuilder.OpenElement(51, "div");
                            itemBuilder.AddAttribute(52, "class", "claim-widget-tr");
                            itemBuilder.AddAttribute(53, ScopeId);
                            itemBuilder.OpenComponent<InboxCell>(54);
                            itemBuilder.AddAttribute(55, "Message", message);
                            itemBuilder.AddAttribute(56, "ViewMessageFunction", new Func<Models.InboxMessage, Task>(ViewMessage));
                            itemBuilder.CloseComponent();
                            itemBuilder.CloseElement();
                        }));
                        contentBuilder.AddComponentReferenceCapture(57, component => _virtualList = (Virtualize<Models.InboxMessage>)component);
                        contentBuilder.CloseComponent();
                    }

                    contentBuilder.CloseElement();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.AddAttribute(58, "SearchContent", (RenderFragment)(searchBuilder =>
            {
                searchBuilder.OpenComponent<BaseSearch>(59);
                searchBuilder.AddAttribute(60, "InboxSearchViewModel", ViewModel);
                searchBuilder.AddAttribute(61, "SearchCommand", new Func<Task>(Search));
                searchBuilder.AddAttribute(62, "IsInbox", true);
                searchBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Its sequence numbers fall between those of the caller's div and its list branch.
        /// </summary>
        private static void RenderEmpty(RenderTreeBuilder builder, string text)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "empty");
            builder.AddAttribute(13, ScopeId);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "img-div");
            builder.AddAttribute(16, ScopeId);
            builder.OpenComponent<SvgImage>(17);
            builder.AddAttribute(18, "Id", "content_inbox");
            builder.AddAttribute(19, "Width", (int?)80);
            builder.AddAttribute(20, "Height", (int?)80);
            builder.AddAttribute(21, "ClassName", "horizontal-center");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(23, "\n                            ");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "font-body empty-color");
            builder.AddAttribute(26, ScopeId);
            builder.AddContent(27, text);
            builder.CloseElement();

            builder.CloseElement();
        }

        private async ValueTask<ItemsProviderResult<Models.InboxMessage>> LoadMessages(ItemsProviderRequest request)
        {
            // Marks busy and re-renders before the fetch, so the empty block cannot appear
            // mid-load.
            _isBusy = true;
            StateHasChanged();

            DateTime? dateFrom = null;
            DateTime? dateTo = null;
            // Six months and a year count back from today with no upper bound; All uses the chosen
            // from and to dates; any other value leaves both null.
            switch (ViewModel.DateSearchType)
            {
                case Models.DateSearchType.LastSixMonths:
                    dateFrom = DateTime.Today.AddMonths(-6);
                    dateTo = null;
                    break;

                case Models.DateSearchType.LastYear:
                    dateFrom = DateTime.Today.AddMonths(-12);
                    dateTo = null;
                    break;

                case Models.DateSearchType.All:
                    dateFrom = ViewModel.FromDate;
                    dateTo = ViewModel.ToDate;
                    break;
            }

            // Fetches Count items from StartIndex; Item1 holds that page and Item2 the total, and
            // the request token lets Virtualize cancel a superseded fetch.
            var data = await DataService.GetInboxMessages(dateFrom,
                                                          dateTo,
                                                          ViewModel.SelectedType?.Code,
                                                          null,
                                                          0,
                                                          0,
                                                          request.CancellationToken,
                                                          false,
                                                          startIndex: request.StartIndex,
                                                          count: request.Count,
                                                          isPaging: true);

            // A null total compares as false here, so it counts as empty.
            if (!_hasMessages.HasValue)
                _hasMessages = data.Item2 > 0;

            if (_hasMessages == true)
                _hasAnyMessages = true;

            _isBusy = false;
            StateHasChanged();

            // The total tells Virtualize how many rows to reserve; without one, 10 is used.
            return new ItemsProviderResult<Models.InboxMessage>(data.Item1, data.Item2 ?? 10);
        }

        private async Task Search()
        {
            // Resetting to null makes the next render show the list instead of the empty block.
            _hasMessages = null;

            // Drops the list's cached rows and calls LoadMessages again with the current search
            // settings.
            await _virtualList.RefreshDataAsync();

            StateHasChanged();
        }

        private async Task ViewMessage(Models.InboxMessage message)
        {
            // A null message is ignored. The parameter pairs a loader that returns the
            // already-fetched message without a new request with a true flag.
            if (message != null)
            {
                await NavigationService.Navigate<InboxMessageViewModel, (Func<CancellationToken, Task<Models.InboxMessage>>, bool)>(((ct) => Task.FromResult(message), true), null, default);
            }
        }
    }
}
