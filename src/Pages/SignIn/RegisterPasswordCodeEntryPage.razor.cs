using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn;

public partial class RegisterPasswordCodeEntryPage : ViewModelComponent<ResetPasswordCodeEntryViewModel>
{
}
