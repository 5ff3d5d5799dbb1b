/*
 * Holds the date the premium reduction starts for a rebate declaration. Load defaults the date to
 * today when the declaration has none. Apply refuses an empty date and otherwise stores only its
 * date part in the Declaration.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>The policy the rebate is for, and the date its premium reduction starts.</summary>
    public abstract class RebatePolicyDetailsBaseViewModel : RebateDeclarationFlowViewModel
    {
        private DateTime? _datePremiumReductionToCommence;
        private string _datePremiumReductionToCommenceErrorText;

        protected RebatePolicyDetailsBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.RebatePolicyDetailsTitle;
            CurrentStep = 3;
        }

        /// <summary>The member applying is taken to be covered by the policy; the fund asks no more.</summary>
        public bool AllowCoveredByPolicySelection => false;

        public string AreYouCoveredText { get; set; } = "Yes";

        public DateTime? DatePremiumReductionToCommence { get => _datePremiumReductionToCommence; set => SetProperty(ref _datePremiumReductionToCommence, value); }
        public string DatePremiumReductionToCommenceErrorText { get => _datePremiumReductionToCommenceErrorText; set => SetProperty(ref _datePremiumReductionToCommenceErrorText, value); }

        protected override void Load()
        {
            // An earlier answer in this declaration wins; otherwise the picker starts on today.
            DatePremiumReductionToCommence = Declaration.DatePremiumReductionToCommence ?? DateTime.Today;
        }

        protected override bool Apply()
        {
            // The only check is for a missing date, since the page can clear it; any other date is
            // accepted.
            DatePremiumReductionToCommenceErrorText = DatePremiumReductionToCommence == null ? Resources.RebateCommenceDateRequired : null;
            if (DatePremiumReductionToCommenceErrorText != null)
            {
                return false;
            }
            // .Date drops any time of day the picker carried.
            Declaration.DatePremiumReductionToCommence = DatePremiumReductionToCommence.Value.Date;
            return true;
        }
    }
}
