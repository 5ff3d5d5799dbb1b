/*
 * The page shown once registration is done: it is titled Register and opens the start page so the
 * member can sign in, and it is marked for anonymous access.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>Registration is done: on to sign in with the new password.</summary>
    [AllowAnonymousAccess]
    public class RegisterSuccessViewModel : BaseViewModel
    {
        public RegisterSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.Register;
        }

        public IMvxAsyncCommand SignInCommand => new MvxAsyncCommand(() => NavigationService.Navigate<StartViewModel>());
    }
}
