/*
 * Turns the benefits widget into a full page. Prepare may store a speciality code from a link,
 * Initialize opens the matching speciality once the base has initialized, and the web's person
 * picker switches person and reloads the limits.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The benefit limits page: the dashboard widget's limits and empty states for a person the
    /// member picks, each speciality opening its limits. A link may name a speciality to open.
    /// </summary>
    public class BenefitsViewModel : BenefitsWidgetViewModel, IMvxViewModel<string>
    {
        public BenefitsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.BenefitLimitsSubtitle;
            // Each speciality opens BenefitViewModel, which receives the speciality as its Prepare
            // parameter.
            ViewSpecialityCommand = new MvxAsyncCommand<BenefitLimitSpeciality>(speciality => NavigationService.Navigate<BenefitViewModel, BenefitLimitSpeciality>(speciality));
            UpdateMemberOnWebCommand = new MvxAsyncCommand<int>(UpdateMember);
        }

        public IMvxAsyncCommand<BenefitLimitSpeciality> ViewSpecialityCommand { get; }

        public IMvxAsyncCommand<int> UpdateMemberOnWebCommand { get; }

        public void Prepare(string benefitLimitCode)
        {
            SelectedBenefitCode = benefitLimitCode;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The match is by exact code, so a null or unknown code leaves linked null and the
            // list stays shown.
            var linked = BenefitLimits.FirstOrDefault(speciality => speciality.Code == SelectedBenefitCode);
            if (linked != null)
            {
                await ViewSpecialityCommand.ExecuteAsync(linked);
            }
        }

        private async Task UpdateMember(int personId)
        {
            // First throws when no person has this id, so the id must come from Membership.People;
            // Load then runs with asAlert set.
            SelectedPerson = Membership.People.First(person => person.PersonId == personId);
            await RunBusy(Load, asAlert: true);
        }
    }
}
