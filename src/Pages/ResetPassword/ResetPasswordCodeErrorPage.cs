/*
 * Shows the error page for a failed reset-password code: a themed background, the logo, an alert
 * icon, the view model's error title and description, and a Contact button. On initialization, a
 * signed-in user is sent to the root view model instead. Anyone else gets a time-of-day class
 * worked out from the local hour. That class is stored in TimePeriod, which the render tree reads,
 * so BuildRenderTree shows the new value on the render after OnInitializedAsync.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.ResetPassword
{
    [Route("/resetpassword/codeerror")]
    [Layout(typeof(StartLayout))]
    public class ResetPasswordCodeErrorPage : ViewModelComponent<ResetPasswordCodeErrorViewModel>
    {
        public string BackgroundImage = "background_morning.jpg";
        /// <summary>
        /// CSS class for the image panel. It stays "morning" until OnInitializedAsync replaces it
        /// from the current hour.
        /// </summary>
        public string TimePeriod = "morning";

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // The base class initializes first, so the view model and NavigationService are ready
            // before the redirect below.
            await base.OnInitializedAsync();

            if (AuthenticationHelper.IsAuthenticated)
            {
                // Returning straight after the redirect skips the time-of-day work, since the page
                // is being left.
                await NavigationService.Navigate<RootViewModel>();
                return;
            }

            // Hour is 0–23 in local time from DateTime.Now. For example, 11 gives "morning", 12 to
            // 16 give "afternoon", and 17 onward gives "evening".
            var hour = DateTime.Now.Hour;

            if (hour < 12)
                TimePeriod = "morning";
            else if (hour < 17)
                TimePeriod = "afternoon";
            else
                TimePeriod = "evening";
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Each frame's sequence number is a constant tied to its place in this method, which
            // the renderer uses to match frames between renders. The numbers must stay the same
            // for a given spot and need not be contiguous.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", "mainDiv");

            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "id", "grid");

            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "id", "image");
            // The time-of-day class goes on the image panel so the stylesheet can choose the
            // background for that part of the day.
            __builder.AddAttribute(6, "class", TimePeriod);
            __builder.CloseElement();

            __builder.AddMarkupContent(16, "\n        ");

            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "id", "content");

            __builder.OpenElement(19, "div");
            __builder.AddAttribute(20, "class", "container start-signin-container");

            __builder.OpenElement(21, "h1");

            __builder.OpenElement(22, "img");
            __builder.AddAttribute(23, "class", "logo-img");
            __builder.AddAttribute(24, "src", AssetHelper.GetSvgPath("logo_default_centred"));
            __builder.AddAttribute(25, "width", "100%");
            // The alt text joins two resource strings with a space.
            __builder.AddAttribute(26, "alt", Resources.SignIn + " " + Resources.Logo);
            __builder.CloseElement();

            __builder.CloseElement();

            __builder.AddMarkupContent(37, "\n\n                ");

            __builder.OpenElement(38, "div");
            __builder.AddAttribute(39, "class", "center");

            __builder.OpenElement(40, "img");
            __builder.AddAttribute(41, "width", "80");
            __builder.AddAttribute(42, "height", "80");
            __builder.AddAttribute(43, "src", AssetHelper.GetSvgPath("content_alert"));
            __builder.CloseElement();

            __builder.CloseElement();

            __builder.AddMarkupContent(50, "\n\n                ");

            __builder.OpenElement(51, "div");
            __builder.AddAttribute(52, "class", "font-title-3 center error-title");

            // AddContent writes the title as text, not markup.
            __builder.AddContent(53, ViewModel.ErrorTitle);

            __builder.CloseElement();

            __builder.AddMarkupContent(54, "\n\n                ");

            __builder.OpenElement(55, "div");
            __builder.AddAttribute(56, "class", "font-body center error-description");

            __builder.AddContent(57, ViewModel.ErrorDescription);

            __builder.CloseElement();

            __builder.AddMarkupContent(58, "\n\n                ");

            __builder.OpenElement(59, "div");
            __builder.AddAttribute(60, "class", "center");

            __builder.OpenElement(61, "div");
            __builder.AddAttribute(62, "class", "contact-btn center");

            __builder.OpenComponent<Button>(63);
            __builder.AddAttribute(64, "Id", "btnRegister");
            __builder.AddAttribute(65, "Title", Resources.Contact);
            // Pressing the button runs the view model's ContactCommand; the page adds no handling
            // of its own.
            __builder.AddAttribute(66, "Command", ViewModel.ContactCommand);
            __builder.AddAttribute(67, "Style", ButtonStyle.Primary);
            __builder.CloseComponent();

            // These closes unwind, in order, the contact-btn div, the centering div, the
            // container, the content div, the grid and finally mainDiv.
            __builder.CloseElement();

            __builder.CloseElement();

            __builder.CloseElement();

            __builder.CloseElement();

            __builder.CloseElement();

            __builder.CloseElement();
        }
    }
}
