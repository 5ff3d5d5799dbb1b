using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>
    /// Whether the member has held hospital cover since the 1 July after their 31st birthday, and
    /// their income tier for the government rebate: the products offered next are priced for them.
    /// </summary>
    public class AboutYouViewModel : BaseChangeCoverViewModel
    {
        private bool _hasHadHospitalCoverSince;
        private int? _incomeTier;

        public AboutYouViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AboutYou;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public bool HasHadHospitalCoverSince { get => _hasHadHospitalCoverSince; set => SetProperty(ref _hasHadHospitalCoverSince, value); }

        /// <summary>0 to 3, lowest income first; 4 when the member claims no rebate, null before an answer.</summary>
        public int? IncomeTier { get => _incomeTier; set => SetProperty(ref _incomeTier, value); }

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(ChangeCoverRequestHelper parameter)
        {
            base.Prepare(parameter);
            HasHadHospitalCoverSince = parameter.HasHadHospitalCoverSince;
            IncomeTier = parameter.IncomeTier;
        }

        private Task Next()
        {
            ChangeCoverRequestHelper.HasHadHospitalCoverSince = HasHadHospitalCoverSince;
            ChangeCoverRequestHelper.IncomeTier = IncomeTier;
            return ChangeCoverRequestHelper.IncludesHospital ? GoTo<ChooseHospitalCoverViewModel>() : GoTo<ChooseExtrasCoverViewModel>();
        }
    }
}
