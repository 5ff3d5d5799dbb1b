using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    /// <summary>
    /// Base of the dashboard's widgets, each loading its own piece of the member's data for the
    /// person chosen on the dashboard. A failed load shows as AlertText with a retry.
    /// </summary>
    public abstract class BaseWidgetViewModel : BaseViewModel
    {
        private Models.Membership _membership;
        private Person _selectedPerson;

        protected BaseWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            RetryFunction = Refresh;
        }

        public Models.Membership Membership { get => _membership; set => SetProperty(ref _membership, value); }

        /// <summary>The chosen person, else the policy holder, else the membership's first person.</summary>
        public Person SelectedPerson { get => _selectedPerson; set => SetProperty(ref _selectedPerson, value); }

        public override async Task Initialize()
        {
            await base.Initialize();
            await Refresh();
        }

        /// <summary>Loads the widget's data again, for the person chosen now.</summary>
        public async Task Refresh()
        {
            await RunBusy(async () =>
            {
                Membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                SelectedPerson = Membership.ChosenPerson(personId)
                    ?? Membership.People.FirstOrDefault();
                IsMembershipSuspended = Membership.IsSuspended;
                await Load();
            }, asAlert: true);
        }

        /// <summary>Loads what the widget shows, once Membership and SelectedPerson are set.</summary>
        protected abstract Task Load();
    }
}
