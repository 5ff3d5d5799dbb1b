/*
 * Handles the redirect back from an OpenID sign-in. While the authorization code from the query
 * string is exchanged for a session, the page shows the logo and a looping loading animation over
 * a background chosen by time of day. OnInitializedAsync sends a user who is already authenticated
 * straight to the root view model. OnParametersSet redeems Code through the data service and hands
 * off to SignInSuccess, which stores the person id, marks the user authenticated and navigates on.
 * A failure, or a request with no code, returns the browser to the app's base address.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Refit;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages
{
    [Layout(typeof(StartLayout))]
    [Route("/openidcallback")]
    public class OpenIdCallback : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to each element built here, and written by hand into the
        /// loading-text markup, so every node carries the same marker.
        /// </summary>
        private const string ScopeAttribute = "b-avdjmlurlg";

        [Parameter]
        [SupplyParameterFromQuery]
        public String Code { get; set; }

        [Parameter]
        [SupplyParameterFromQuery]
        public String Error { get; set; }

        /// <summary>
        /// Bound to the snake_case query key rather than to the property name.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "error_description")]
        public String ErrorDescription { get; set; }

        [Inject]
        public IUserSettings UserSettings { get; set; }

        [Inject]
        public IDataService DataService { get; set; }

        [Inject]
        public IAnalyticsService AnalyticsService { get; set; }

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        [Inject]
        protected IMvxNavigationService NavigationService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        protected NavigationHelper NavigationHelper { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }


        public string BackgroundImage = "background_morning.jpg";
        /// <summary>
        /// Used as the class of the background image element; it keeps "morning" when
        /// OnInitializedAsync returns early.
        /// </summary>
        public string TimePeriod = "morning";

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer can diff successive
        /// renders; gaps are allowed, but each number must stay tied to one call.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page frame.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "mainDiv");
            builder.AddAttribute(2, ScopeAttribute);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "grid");
            builder.AddAttribute(5, ScopeAttribute);

            // Background image for the time of day.
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "id", "image");
            builder.AddAttribute(8, "class", TimePeriod);
            builder.AddAttribute(9, ScopeAttribute);
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "id", "content");
            builder.AddAttribute(13, ScopeAttribute);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "container start-signin-container");
            builder.AddAttribute(16, ScopeAttribute);

            // Logo.
            builder.OpenElement(17, "h1");
            builder.AddAttribute(18, "class", "logo-img-container");
            builder.AddAttribute(19, ScopeAttribute);
            builder.OpenElement(20, "img");
            builder.AddAttribute(21, "class", "logo-img");
            builder.AddAttribute(22, "src", AssetHelper.GetSvgPath("logo_default_centred"));
            builder.AddAttribute(23, "width", "100%");
            builder.AddAttribute(24, "alt", Fusion.MobileHealthFund.Core.Resources.SignIn + " " + Fusion.MobileHealthFund.Core.Resources.Logo);
            builder.AddAttribute(25, ScopeAttribute);
            builder.CloseElement();
            builder.CloseElement();

            // Loading indicator.
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "id", "formDiv");
            builder.AddAttribute(29, ScopeAttribute);
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "id", "loadingAnimationContainer");
            builder.AddAttribute(32, ScopeAttribute);
            // The loading text is emitted as raw markup, so the scope attribute has to be spelled
            // out inside that string.
            builder.OpenComponent<Animation>(33);
            builder.AddAttribute(34, "AnimationName", "loading");
            builder.AddAttribute(35, "Autoplay", true);
            builder.AddAttribute(36, "Loop", true);
            builder.CloseComponent();
            builder.AddMarkupContent(38, $"<div {ScopeAttribute}>Loading...</div>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            if (AuthenticationHelper.IsAuthenticated)
            {
                await NavigationService.Navigate<RootViewModel>();
                return;
            }

            // Buckets the local hour: below 12 gives morning, 12 to 16 gives afternoon, and 17
            // onward gives evening. For example, hour 14 gives "afternoon" and hour 17 gives
            // "evening".
            int hour = DateTime.Now.Hour;

            if (hour < 12) TimePeriod = "morning";
            else if (hour < 17) TimePeriod = "afternoon";
            else TimePeriod = "evening";
        }

        /// <summary>
        /// A missing or whitespace-only code, as in an error redirect, goes straight back to the
        /// base address; otherwise the code is redeemed once per parameter set.
        /// </summary>
        protected override async void OnParametersSet()
        {
            if (!string.IsNullOrWhiteSpace(Code))
            {
                try
                {
                    await DataService.SignInWithOAuthCode(Code, default(CancellationToken));
                    await SignInSuccess();
                }
                catch (ApiException exception)
                {
                    // A Refit ApiException carries the HTTP response, so its body and status are
                    // logged. This catch must come before the general one.
                    Console.WriteLine("Content: " + exception.Content);
                    Console.WriteLine($"Status: {exception.StatusCode}");
                    NavigationManager.NavigateTo("", forceLoad: false, replace: false);
                }
                catch (Exception exception)
                {
                    // Any other failure, including one thrown inside SignInSuccess, is logged
                    // whole and also leads back to the base address.
                    Console.WriteLine(exception);
                    NavigationManager.NavigateTo("", forceLoad: false, replace: false);
                }
            }
            else
            {
                NavigationManager.NavigateTo("", forceLoad: false, replace: false);
            }
        }

        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Both branches set IsAuthenticated before navigating, so a later visit to this page is
        /// redirected by OnInitializedAsync.
        /// </summary>
        private async Task SignInSuccess()
        {
            UserSettings.IsFundDetermined = true;

            AnalyticsService.LogEvent("sign_in_successful");

            var personId = await UserSettings.GetPersonId();
            // A non-positive stored person id or a false HasRegistered flag selects the first-time
            // path, which resolves the person id from the membership.
            if (personId <= 0 || !UserSettings.HasRegistered)
            {
                UserSettings.HasRegistered = true;

                AuthenticationHelper.IsAuthenticated = true;

                // Update DeviceDetails.
                var membership = await DataService.GetMembership(default(CancellationToken));
                // More than one person stores 0, and exactly one stores that person's id. A null
                // membership or list also stores 0, because the lifted comparison is false and
                // FirstOrDefault yields null. For example, one entry with id 42 gives 42, and
                // three entries give 0.
                var personIdUpdate = membership?.People?.Count > 1 ? 0 :
                    membership?.People?.FirstOrDefault()?.PersonId ?? 0;
                await UserSettings.SetPersonId(personIdUpdate);

                // Not awaited, so navigation proceeds without waiting for the device update.
                DataService.UpdateDeviceDetails(default(CancellationToken));

                await NavigationService.Navigate<RootViewModel>();

                await Task.Delay(100);
            }
            else
            {
                // Returning users keep their stored person id and skip the membership lookup.
                AuthenticationHelper.IsAuthenticated = true;

                // Update DeviceDetails.
                DataService.UpdateDeviceDetails(default(CancellationToken));

                await NavigationService.Navigate<RootViewModel>();
            }
        }
    }
}
