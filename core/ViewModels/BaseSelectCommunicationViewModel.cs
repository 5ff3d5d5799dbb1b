using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The member picks the phone or email a registration or reset code goes to, and it is sent;
    /// then on to entering it.
    /// </summary>
    public abstract class BaseSelectCommunicationViewModel : BaseViewModel<PasswordReset>
    {
        /// <summary>The steps of the register and reset flows.</summary>
        public static string[] FlowSteps => new[] { Resources.StepYourDetails, Resources.StepVerify, Resources.Password };

        private PasswordReset _reset = new PasswordReset();

        protected BaseSelectCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Steps = FlowSteps;
            CurrentStep = 2;
            RequestCodeCommand = new MvxAsyncCommand<Communication>(RequestCode);
        }

        public List<Communication> Communications => _reset.Communications;

        /// <summary>The member API gives out the phone and email only masked.</summary>
        public bool ShowMaskCommunications => true;

        public string WeSentYourCodeDescription => Resources.YouCanReceiveMfaCodeDescription;

        public IMvxAsyncCommand<Communication> RequestCodeCommand { get; }

        public override void Prepare(PasswordReset parameter)
        {
            _reset = parameter;
        }

        private async Task RequestCode(Communication communication)
        {
            if (await RunBusy(() => DataService.SendPasswordCode(_reset, communication, default)))
            {
                _reset.SelectedCommunication = communication;
                await NavigationService.Navigate<ResetPasswordCodeEntryViewModel, PasswordReset>(_reset);
            }
        }
    }
}
