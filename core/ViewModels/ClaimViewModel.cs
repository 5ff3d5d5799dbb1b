using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>One claim in full.</summary>
    public class ClaimViewModel : BaseViewModel<Claim>
    {
        private Claim _claim;

        public ClaimViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public Claim Claim { get => _claim; set => SetProperty(ref _claim, value); }

        public override void Prepare(Claim parameter)
        {
            Claim = parameter;
        }
    }
}
