/*
 * Code-behind for a Blazor search panel that serves either inbox or claim searches, picked by
 * IsInbox. On initialization it initializes the matching view model and copies that model's stored
 * date range into selectedMonth. btnClicked keeps selectedMonth and the active model's date-range
 * type toggled together. Search hands control back to the parent through SearchCommand.
 * Initialization and the date buttons touch only the view model that matches IsInbox, so that one
 * must be supplied.
 */
using Blazored.LocalStorage;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;


namespace MobileHealthFund.Web.Components
{
    public partial class BaseSearch
    {
        /// <summary>
        /// A new GUID string is made for each component instance, so no two instances share this
        /// value.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        [Parameter]
        public bool IsInbox { get; set; }

        [Parameter]
        public ClaimSearchViewModel ClaimSearchViewModel { get; set; }

        [Parameter]
        public InboxSearchViewModel InboxSearchViewModel { get; set; }

        [Parameter]
        public Func<Task> SearchCommand { get; set; }

        /// <summary>
        /// The panel starts collapsed; collapseBtnClicked flips this flag on each call.
        /// </summary>
        bool IsCollapsed = true;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        private List<ISelectableItem> SelectableItemsMember  = new();
        private List<ISelectableItem> SelectableItemsClaimType  = new();

        [Inject]
        public AssetHelper AssetHelper { get; set; }
        /// <summary>
        /// Holds Resources.SixMonths, TwelveMonths or Custom, or "" once a selected button is
        /// clicked again. It stays null if the model's date type matches none of the switch cases
        /// at initialization.
        /// </summary>
        private string selectedMonth;

        protected override async Task OnInitializedAsync()
        {
            if (IsInbox)
            {
                await InboxSearchViewModel.Initialize();
                // DateSearchType.None, or any other value without a case, leaves selectedMonth
                // unchanged.
                switch (InboxSearchViewModel.DateSearchType)
                {
                    case DateSearchType.LastSixMonths:
                        selectedMonth = Resources.SixMonths;
                        break;
                    case DateSearchType.LastTwelveMonths:
                        selectedMonth = Resources.TwelveMonths;
                        break;
                    case DateSearchType.Custom:
                        selectedMonth = Resources.Custom;
                        break;
                }
            }
            else
            {
                await ClaimSearchViewModel.Initialize();
                // If Membership or CoveredPeople is null, this assigns null and replaces the empty
                // starting list.
                SelectableItemsMember = ClaimSearchViewModel.Membership?.CoveredPeople?.OfType<ISelectableItem>().ToList();

                // ClaimTypes is read without a null check, unlike Membership above.
                SelectableItemsClaimType = ClaimSearchViewModel.ClaimTypes.OfType<ISelectableItem>().ToList();

                switch (ClaimSearchViewModel.ClaimDateSearchType)
                {
                    case DateSearchType.LastSixMonths:
                        selectedMonth = Resources.SixMonths;
                        break;
                    case DateSearchType.LastTwelveMonths:
                        selectedMonth = Resources.TwelveMonths;
                        break;
                    case DateSearchType.Custom:
                        selectedMonth = Resources.Custom;
                        break;
                }
            }
        }

        private void btnClicked(string s)
        {
            // Clicking the same label twice clears it: SixMonths on "" gives SixMonths, and
            // SixMonths again gives "".
            selectedMonth = selectedMonth == s ? "" : s;
            if (IsInbox)
            {
                // Each case toggles the model's date type. With LastTwelveMonths set, clicking
                // SixMonths gives LastSixMonths, and clicking it again gives None. A string that
                // matches no case changes only selectedMonth.
                switch (s)
                {
                    case Resources.SixMonths:
                        InboxSearchViewModel.DateSearchType = InboxSearchViewModel.DateSearchType == DateSearchType.LastSixMonths ? DateSearchType.None : DateSearchType.LastSixMonths;
                        break;
                    case Resources.TwelveMonths:
                        InboxSearchViewModel.DateSearchType = InboxSearchViewModel.DateSearchType == DateSearchType.LastTwelveMonths ? DateSearchType.None : DateSearchType.LastTwelveMonths;
                        break;
                    case Resources.Custom:
                        InboxSearchViewModel.DateSearchType = InboxSearchViewModel.DateSearchType == DateSearchType.Custom ? DateSearchType.None : DateSearchType.Custom;
                        break;
                }
            }
            else
            {
                switch (s)
                {
                    case Resources.SixMonths:
                        ClaimSearchViewModel.ClaimDateSearchType = ClaimSearchViewModel.ClaimDateSearchType == DateSearchType.LastSixMonths ? DateSearchType.None : DateSearchType.LastSixMonths;
                        break;
                    case Resources.TwelveMonths:
                        ClaimSearchViewModel.ClaimDateSearchType = ClaimSearchViewModel.ClaimDateSearchType == DateSearchType.LastTwelveMonths ? DateSearchType.None : DateSearchType.LastTwelveMonths;
                        break;
                    case Resources.Custom:
                        ClaimSearchViewModel.ClaimDateSearchType = ClaimSearchViewModel.ClaimDateSearchType == DateSearchType.Custom ? DateSearchType.None : DateSearchType.Custom;
                        break;
                }

                
            }
        }

        void collapseBtnClicked()
        {
            IsCollapsed = !IsCollapsed;
        }

        private async Task Search()
        {
            // Does nothing when the parent supplied no SearchCommand.
            if (SearchCommand != null) await SearchCommand();
        }

        private void SelectMember(string name)
        {
            // The lookup runs on Membership.People by FullName. With duplicate names the first
            // match wins, and First throws InvalidOperationException if no name matches.
            ClaimSearchViewModel.SelectedPerson = ClaimSearchViewModel.Membership.People.First(n => n.FullName == name);
        }
        private void SelectClaimType(string name)
        {
            // Matches on Name. The first match wins, and First throws if no claim type has this
            // name.
            ClaimSearchViewModel.SelectedType = ClaimSearchViewModel.ClaimTypes.First(n => n.Name == name);
        }

        class SubmitModel {}
        SubmitModel _model = new SubmitModel();
        
    }
}
