using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    /// <summary>
    /// The chosen person's extras limits for one speciality at a time. A member with no extras
    /// cover, or whose chosen person is not covered, gets the fund's empty-state content instead.
    /// </summary>
    public class BenefitsWidgetViewModel : BaseWidgetViewModel
    {
        private List<BenefitLimitSpeciality> _benefitLimits = new List<BenefitLimitSpeciality>();
        private string _selectedBenefitCode;

        public BenefitsWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.BenefitLimits;
            UpdateBenefitsCommand = new MvxCommand<string>(code => SelectedBenefitCode = code);
        }

        /// <summary>The specialities the chosen person has limits for.</summary>
        public List<BenefitLimitSpeciality> BenefitLimits { get => _benefitLimits; set => SetProperty(ref _benefitLimits, value); }

        public string SelectedBenefitCode
        {
            get => _selectedBenefitCode;
            set
            {
                if (SetProperty(ref _selectedBenefitCode, value))
                {
                    RaisePropertyChanged(nameof(SelectedBenefitLimitSpeciality));
                    RaisePropertyChanged(nameof(BenefitLimitsToShow));
                }
            }
        }

        public BenefitLimitSpeciality SelectedBenefitLimitSpeciality =>
            BenefitLimits.FirstOrDefault(speciality => speciality.Code == SelectedBenefitCode) ?? BenefitLimits.FirstOrDefault();

        public IEnumerable<BenefitLimit> BenefitLimitsToShow => SelectedBenefitLimitSpeciality?.Limits ?? Enumerable.Empty<BenefitLimit>();

        /// <summary>Nothing to show: no extras cover, or the chosen person has no limits.</summary>
        public bool EmptyLimits => BenefitLimits.Count == 0;

        /// <summary>The membership has limits, but not for the chosen person.</summary>
        public bool SelectedMemberNotCovered { get; private set; }

        public ContentBlock NoBenefitsContent => BenefitsContent.NoExtras;

        public ContentBlock MemberNoBenefitsContent => BenefitsContent.MemberNotCovered;

        public IMvxCommand<string> UpdateBenefitsCommand { get; }

        protected override async Task Load()
        {
            if (SelectedPerson == null || SelectedPerson.IsPrivate)
            {
                BenefitLimits = new List<BenefitLimitSpeciality>();
                return;
            }
            BenefitLimits = await DataService.GetBenefitLimits(SelectedPerson.PersonId, default);
            SelectedMemberNotCovered = BenefitLimits.Count == 0 && Membership.People.Count > 1
                && (await DataService.GetBenefitLimits(Membership.PolicyHolder?.PersonId ?? 0, default)).Count > 0;
            RaisePropertyChanged(nameof(EmptyLimits));
            RaisePropertyChanged(nameof(SelectedBenefitLimitSpeciality));
            RaisePropertyChanged(nameof(BenefitLimitsToShow));
        }
    }

    /// <summary>What the fund shows in place of extras limits.</summary>
    public static class BenefitsContent
    {
        public static ContentBlock NoExtras { get; } = new ContentBlock
        {
            Title = Resources.NoExtrasCoverTitle,
            Text = Resources.NoExtrasCoverText,
            ButtonLabel = Resources.ExploreExtrasCover,
            Url = "https://www.example-healthfund.com.au/extras",
        };

        public static ContentBlock MemberNotCovered { get; } = new ContentBlock
        {
            Title = Resources.MemberNotCoveredForExtrasTitle,
            Text = Resources.MemberNotCoveredForExtrasText,
        };
    }
}
