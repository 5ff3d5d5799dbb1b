using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.ChangePassword
{
    /// <summary>The password is changed: the member signs out here and signs in again with the new one.</summary>
    public class ChangePasswordSuccessViewModel : BaseViewModel
    {
        public ChangePasswordSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ChangePassword;
        }

        public string SuccessMessage => Resources.YouMayNowSignInWithYourNewPassword;

        public IMvxAsyncCommand SignInCommand => new MvxAsyncCommand(async () =>
        {
            try
            {
                await DataService.SignOut(default);
            }
            catch (Exception)
            {
                // The session ends on this device whether or not the member API could be told.
            }
            UserSettings.ClearSession();
            AuthenticationHelper.IsAuthenticated = false;
            await NavigationService.Navigate<StartViewModel>();
        });
    }
}
