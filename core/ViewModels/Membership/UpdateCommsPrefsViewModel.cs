using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Whose preferences to change, a copy of them, and which ways of sending the person has details for.</summary>
    public record UpdateCommsPrefsParameter(int PersonId, CommsPrefs CommsPrefs, bool HasEmail, bool HasMobile, bool HasAddress);

    /// <summary>
    /// Base of the pages that change one kind of communication preference: the page changes a copy
    /// of the preferences, and Update saves it and goes back.
    /// </summary>
    public abstract class UpdateCommsPrefsViewModel : BaseViewModel<UpdateCommsPrefsParameter>
    {
        private int _personId;

        protected UpdateCommsPrefsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            UpdateCommand = new MvxAsyncCommand(Update);
            NavigateContactDetailsCommand = new MvxAsyncCommand(() => NavigationService.Navigate<ContactDetailsViewModel>());
        }

        public CommsPrefs CommsPrefs { get; private set; } = new CommsPrefs();

        public bool HasEmail { get; private set; }
        public bool HasMobile { get; private set; }
        public bool HasAddress { get; private set; }

        public IMvxAsyncCommand UpdateCommand { get; }

        /// <summary>Opens the contact details, where a missing email, mobile or address can be added.</summary>
        public IMvxAsyncCommand NavigateContactDetailsCommand { get; }

        public override void Prepare(UpdateCommsPrefsParameter parameter)
        {
            _personId = parameter.PersonId;
            CommsPrefs = parameter.CommsPrefs;
            HasEmail = parameter.HasEmail;
            HasMobile = parameter.HasMobile;
            HasAddress = parameter.HasAddress;
        }

        private async Task Update()
        {
            if (await RunBusy(() => DataService.UpdateCommsPrefs(_personId, CommsPrefs, default)))
            {
                await NavigationService.Close(this);
            }
        }
    }
}
