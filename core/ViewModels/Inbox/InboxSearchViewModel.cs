/*
 * Holds the inbox search criteria the page binds to, with the title and subtitle fixed at
 * construction. Each setter goes through SetProperty, so the view hears of every change. Nothing
 * here runs a search or checks that the dates make a valid range.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    /// <summary>The inbox's search: a date range.</summary>
    public class InboxSearchViewModel : BaseViewModel
    {
        private DateSearchType _dateSearchType;
        /// <summary>
        /// Both ends are nullable, so either one may be left unset.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private InboxMessageType _selectedType;

        public InboxSearchViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SearchInbox;
            Subtitle = Resources.Inbox;
        }

        public DateSearchType DateSearchType { get => _dateSearchType; set => SetProperty(ref _dateSearchType, value); }
        public DateTime? FromDate { get => _fromDate; set => SetProperty(ref _fromDate, value); }
        public DateTime? ToDate { get => _toDate; set => SetProperty(ref _toDate, value); }

        /// <summary>The kind of message searched for, or null for every kind.</summary>
        public InboxMessageType SelectedType { get => _selectedType; set => SetProperty(ref _selectedType, value); }
    }
}
