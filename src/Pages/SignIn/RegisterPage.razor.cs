using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn;

public partial class RegisterPage : ViewModelComponent<RegisterViewModel>
{
}
