using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>One claim in full.</summary>
    public class ClaimViewModel : BaseViewModel<Claim>, IMvxViewModel<(Claim Claim, bool FromSearch)>
    {
        private Claim _claim;

        public ClaimViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ClaimDetails;
        }

        public Claim Claim { get => _claim; set => SetProperty(ref _claim, value); }

        /// <summary>The status is shown when the fund describes it.</summary>
        public bool ShowClaimStatus => !string.IsNullOrEmpty(Claim?.ClaimStatusDescription);

        /// <summary>The service type is shown when the service has a code.</summary>
        public bool ShowServiceType => !string.IsNullOrEmpty(Claim?.Service?.Code);

        /// <summary>The Medicare benefit is shown only for a claim Medicare paid towards.</summary>
        public bool ShowMedicareBenefit => Claim?.MedicareBenefitAmount != null;

        /// <summary>The paid date is shown when the claim's status has a date.</summary>
        public bool ShowClaimPaidDate => Claim != null && Claim.ClaimStatusEffectiveDate != default;

        public override void Prepare(Claim parameter)
        {
            Claim = parameter;
            Subtitle = parameter?.PersonName;
        }

        /// <summary>The claims history hands over the claim with where it came from; the claim is shown the same either way.</summary>
        public void Prepare((Claim Claim, bool FromSearch) parameter) => Prepare(parameter.Claim);
    }
}
