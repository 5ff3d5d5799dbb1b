/*
 * Edits one person's email address. Prepare takes the person id and the current entry and fills
 * the field; UpdateCommand then checks the address, sends it through the data service and closes
 * the page on success.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Changes the person's email address; the page shows a wrong one as the error text.</summary>
    public class UpdateEmailAddressViewModel : BaseViewModel<ContactDetailsEntry<MemberEmailAddress>>
    {
        private string _emailAddress;
        private int _personId;

        public UpdateEmailAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Email;
            UpdateCommand = new MvxAsyncCommand(Update);
        }

        public string EmailAddress { get => _emailAddress; set => SetProperty(ref _emailAddress, value); }

        /// <summary>Checks the address, saves it and goes back to the contact details.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public override void Prepare(ContactDetailsEntry<MemberEmailAddress> parameter)
        {
            _personId = parameter.PersonId;
            // A missing entry leaves the field empty.
            EmailAddress = parameter.Entry?.Email;
        }

        private async Task Update()
        {
            // An invalid address only sets the error, and nothing is sent.
            if (!Validation.IsValidEmail(EmailAddress))
            {
                ErrorText = Resources.ContactDetailsEmailInvalid;
                return;
            }
            // The trimmed address is sent as active. The page closes only when RunBusy reports
            // success; otherwise it stays open with the field as typed.
            if (await RunBusy(() => DataService.UpdateEmailAddress(_personId, new MemberEmailAddress { Email = EmailAddress.Trim(), IsActive = true }, default)))
            {
                await NavigationService.Close(this);
            }
        }
    }
}
