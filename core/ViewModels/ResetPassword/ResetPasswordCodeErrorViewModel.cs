using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    /// <summary>The reset code was refused: why, and a way to contact the fund.</summary>
    [AllowAnonymousAccess]
    public class ResetPasswordCodeErrorViewModel : BaseViewModel<string>
    {
        public ResetPasswordCodeErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public string ErrorTitle => Resources.CodeErrorTitle;

        /// <summary>The member API's reason.</summary>
        public string ErrorDescription { get; private set; }

        public override void Prepare(string parameter)
        {
            ErrorDescription = parameter;
        }
    }
}
