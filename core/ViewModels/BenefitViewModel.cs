/*
 * Shows one speciality's benefit limits. Prepare copies the speciality's name, disclaimer and
 * limits from the navigation parameter, and Initialize then fetches the cover to find the extras
 * product's webpage.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>One speciality's limits for a person: how much of each is used and what remains.</summary>
    public class BenefitViewModel : BaseViewModel<BenefitLimitSpeciality>
    {
        private string _productWebpage;

        public BenefitViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.BenefitLimits;
        }

        public string Disclaimer { get; private set; }

        public IEnumerable<BenefitLimit> BenefitLimits { get; private set; } = Enumerable.Empty<BenefitLimit>();

        /// <summary>The extras product's information.</summary>
        public string ProductWebpage { get => _productWebpage; set => SetProperty(ref _productWebpage, value); }

        /// <summary>
        /// Runs with the navigation parameter before Initialize; the speciality must not be null,
        /// since its members are read directly.
        /// </summary>
        public override void Prepare(BenefitLimitSpeciality speciality)
        {
            Title = speciality.Name;
            Disclaimer = speciality.Disclaimer;
            BenefitLimits = speciality.Limits;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // When the cover has no extras, the null-conditional leaves the webpage null instead
            // of throwing.
            await RunBusy(async () => ProductWebpage = (await DataService.GetCover(default)).Extras?.Webpage);
        }
    }
}
