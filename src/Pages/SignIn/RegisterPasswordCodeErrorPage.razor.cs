/*
 * Runs when the page initializes: a signed-in user is sent on to the root view model, and anyone
 * else gets a morning, afternoon or evening period chosen from the local clock hour.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using MvvmCross.ViewModels;

namespace MobileHealthFund.Web.Pages.SignIn;

public partial class RegisterPasswordCodeErrorPage : ViewModelComponent<Fusion.MobileHealthFund.Core.ViewModels.SignIn.RegisterPasswordCodeErrorViewModel>
{
    public string BackgroundImage = "background_morning.jpg";
    /// <summary>
    /// Stays "morning" for signed-in users, because only the signed-out branch reassigns it.
    /// </summary>
    public string TimePeriod = "morning";

    [Inject]
    public IAuthenticationHelper AuthenticationHelper { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        if (AuthenticationHelper.IsAuthenticated)
        {
            await NavigationService.Navigate<RootViewModel>();
        }
        else
        {
            DateTime current = DateTime.Now;
            // Hours 0–11 give morning, 12–16 afternoon and 17–23 evening, so 16:59 is afternoon
            // and 17:00 is evening.
            if (current.Hour < 12)
            {
                TimePeriod = "morning";
            }
            else if (current.Hour < 17)
            {
                TimePeriod = "afternoon";
            }
            else
            {
                TimePeriod = "evening";
            }
        }
    }

}
