/*
 * Asks for the new cover's start date, which must fall from today to two months ahead. Prepare
 * takes any date already on the change, and Next checks the date before storing it and going on to
 * the review page.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>When the new cover starts: from today to two months ahead.</summary>
    public class EnterStartDateViewModel : BaseChangeCoverViewModel
    {
        /// <summary>
        /// The date defaults to today, which is the earliest date allowed.
        /// </summary>
        private DateTime? _effectiveDate = DateTime.Today;
        private bool _hasInvalidEffectiveDate;

        public EnterStartDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.EnterStartDateSubtitle;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public DateTime? EffectiveDate { get => _effectiveDate; set => SetProperty(ref _effectiveDate, value); }

        /// <summary>The date field found the date typed outside the range, or unreadable.</summary>
        public bool HasInvalidEffectiveDate { get => _hasInvalidEffectiveDate; set => SetProperty(ref _hasInvalidEffectiveDate, value); }

        /// <summary>
        /// The limit is worked out afresh on each read. For example, on 10 January it is 10 March,
        /// and on 31 December AddMonths gives the last day of February.
        /// </summary>
        private static DateTime LatestStartDate => DateTime.Today.AddMonths(2);

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(ChangeCoverRequestHelper parameter)
        {
            base.Prepare(parameter);
            // A date already on the change, set when the member went forward before, wins over the
            // default.
            EffectiveDate = parameter.EffectiveDate ?? EffectiveDate;
        }

        private Task Next()
        {
            // Only the date part is compared, so a time of day never pushes a date out of range. A
            // null date or a field the control flagged invalid fails too.
            if (HasInvalidEffectiveDate || EffectiveDate is not DateTime date || date.Date < DateTime.Today || date.Date > LatestStartDate)
            {
                // The message is given today and the latest date as the range to show.
                ErrorText = string.Format(Resources.StartDateOutOfRange, DateTime.Today, LatestStartDate);
                return Task.CompletedTask;
            }
            ErrorText = null;
            // The date is stored without its time part.
            ChangeCoverRequestHelper.EffectiveDate = date.Date;
            return GoTo<UpdateCoverReviewViewModel>();
        }
    }
}
