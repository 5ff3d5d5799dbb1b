/*
 * Renders a sign-in screen with a time-of-day image panel, the logo, an alert icon, a title and
 * body text from Resources, and a Contact button bound to the view model's ContactCommand.
 * OnInitializedAsync runs first. It either sends an already authenticated user on to the root view
 * model or picks TimePeriod from the local hour. BuildRenderTree then writes that value as the
 * image panel's CSS class. Each plain element also carries the Scope attribute so the page's
 * scoped styles match it.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn;

[Layout(typeof(StartLayout))]
[Route("/signin/mfanocommunication")]
public class MFANoCommunicationPage : ViewModelComponent<MfaNoCommunicationViewModel>
{
    /// <summary>
    /// Added to each plain element as an attribute with no value, in the form Blazor CSS isolation
    /// uses, so selectors in the page's scoped stylesheet match only this markup; it has to match
    /// that stylesheet's scope identifier.
    /// </summary>
    private const string Scope = "b-ltnql06rud";

    [Inject]
    public IAuthenticationHelper AuthenticationHelper { get; set; }

    public string BackgroundImage = "background_morning.jpg";

    /// <summary>
    /// Starting class for the image panel; if OnInitializedAsync yields before it finishes, Blazor
    /// renders once with this value before the hour-based value replaces it.
    /// </summary>
    public string TimePeriod = "morning";

    /// <summary>
    /// Sequence numbers are fixed literals that rise through the method; Blazor's diffing pairs
    /// frames across renders by these numbers, so an inserted element should take a new number
    /// rather than shift the existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "mainDiv");
        builder.AddAttribute(2, Scope);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "id", "grid");
        builder.AddAttribute(5, Scope);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "id", "image");
        // TimePeriod is written here as the class, so its value (morning, afternoon or evening) is
        // what the stylesheet can key on for this panel.
        builder.AddAttribute(8, "class", TimePeriod);
        builder.AddAttribute(9, Scope);
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n        ");

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "id", "content");
        builder.AddAttribute(13, Scope);

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "container start-signin-container");
        builder.AddAttribute(16, Scope);

        // Logo heading
        builder.OpenElement(17, "h1");
        builder.AddAttribute(18, Scope);
        builder.OpenElement(19, "img");
        builder.AddAttribute(20, "class", "logo-img");
        builder.AddAttribute(21, "src", AssetHelper.GetSvgPath("logo_default_centred"));
        builder.AddAttribute(22, "width", "100%");
        builder.AddAttribute(23, "alt", Resources.SignIn + " " + Resources.Logo);
        builder.AddAttribute(24, Scope);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(25, "\n\n                ");

        // Alert icon
        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "center");
        builder.AddAttribute(28, Scope);
        builder.OpenElement(29, "img");
        builder.AddAttribute(30, "width", "80");
        builder.AddAttribute(31, "height", "80");
        builder.AddAttribute(32, "src", AssetHelper.GetSvgPath("content_alert"));
        builder.AddAttribute(33, Scope);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(34, "\n\n                ");

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "font-title-3 center error-title");
        builder.AddAttribute(37, Scope);
        builder.AddContent(38, Resources.NoCommunicationDetailsFound);
        builder.CloseElement();
        builder.AddMarkupContent(39, "\n\n                ");

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "font-body center error-description");
        builder.AddAttribute(42, Scope);
        builder.AddContent(43, Resources.NoCommunicationDetailFoundMFABody);
        builder.CloseElement();
        builder.AddMarkupContent(44, "\n\n                ");

        // Contact button
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "center");
        builder.AddAttribute(47, Scope);
        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "contact-btn center");
        builder.AddAttribute(50, Scope);
        builder.OpenComponent<Button>(51);
        builder.AddAttribute(52, "Id", "btnRegister");
        builder.AddAttribute(53, "Title", Resources.Contact);
        // The view model is cast to BaseViewModel to reach ContactCommand, and the Button receives
        // the command object itself rather than a callback.
        builder.AddAttribute(54, "Command", ((BaseViewModel)ViewModel).ContactCommand);
        builder.AddAttribute(55, "Style", ButtonStyle.Primary);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Closes, in order, the sign-in container, the content div, the grid and mainDiv; every
        // OpenElement has to pair with exactly one CloseElement or the render tree is malformed.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Show the correct user image on the screen depending on the time of day
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // An already signed-in user is redirected to the root view model and the method returns
        // early, so TimePeriod keeps its default value.
        if (AuthenticationHelper.IsAuthenticated)
        {
            await NavigationService.Navigate<RootViewModel>();
            return;
        }

        // Local hours 0 to 11 give morning, 12 to 16 give afternoon, and 17 to 23 give evening;
        // for example, 16:59 has Hour 16 and gives afternoon, while 17:00 gives evening.
        var hour = DateTime.Now.Hour;
        if (hour < 12)
        {
            TimePeriod = "morning";
        }
        else if (hour < 17)
        {
            TimePeriod = "afternoon";
        }
        else
        {
            TimePeriod = "evening";
        }
    }
}
