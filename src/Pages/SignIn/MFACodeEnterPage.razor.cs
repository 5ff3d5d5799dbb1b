/*
 * Renders the sign-in step where the user types a one-time security code, building the markup by
 * hand and binding it to an MFACodeEntryViewModel. On initialization the page either sends an
 * already-authenticated user on to the root view model or picks a time-of-day class for the
 * background image. Each render reads the view model's busy flag, error texts, code value and
 * resend state. The text field writes the typed code back into ViewModel.Code, and the Resend,
 * Cancel and Submit buttons pass their clicks to the view model's commands.
 */
#nullable disable
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Models;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;

namespace MobileHealthFund.Web.Pages.SignIn
{
    [Layout(typeof(Shared.StartLayout))]
    [Route("/signin/mfacodeentry")]
    public partial class MFACodeEnterPage : ViewModelComponent<MFACodeEntryViewModel>
    {
        public string BackgroundImage = "background_morning.jpg";
        /// <summary>
        /// Used as the CSS class of the image div. It starts as "morning" and is only replaced in
        /// OnInitializedAsync, so an authenticated user who is redirected keeps this value.
        /// </summary>
        public string TimePeriod = "morning";

        /// <summary>
        /// Filled by dependency injection before OnInitializedAsync runs, so both the initializer
        /// and BuildRenderTree can read it.
        /// </summary>
        [Inject]
        public Fusion.MobileHealthFund.Core.Helpers.IAuthenticationHelper AuthenticationHelper { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // An authenticated user is treated like a busy view model, so the loading animation
            // shows while the redirect from OnInitializedAsync is under way.
            bool isLoading = AuthenticationHelper.IsAuthenticated || ViewModel.IsBusy;

            // The sequence numbers are fixed literals that rise in source order. Blazor's diffing
            // matches render frames between renders by these numbers, so each must stay unique and
            // constant, including inside the conditional branches.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "mainDiv");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "id", "grid");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "id", "image");
            // Lets the stylesheet choose the background by time of day through the morning,
            // afternoon or evening class.
            builder.AddAttribute(6, "class", TimePeriod);
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "id", "content");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "container start-signin-container");

            // Logo
            builder.OpenElement(11, "h1");
            builder.OpenElement(12, "img");
            builder.AddAttribute(13, "class", "logo-img");
            builder.AddAttribute(14, "src", AssetHelper.GetSvgPath("logo_default_centred"));
            builder.AddAttribute(15, "width", "100%");
            // Builds the alt text by joining two resource strings with a single space.
            builder.AddAttribute(16, "alt", Fusion.MobileHealthFund.Core.Resources.SignIn + " " + Fusion.MobileHealthFund.Core.Resources.Logo);
            builder.CloseElement();
            builder.CloseElement();

            // Error message
            builder.OpenElement(17, "div");
            builder.OpenElement(18, "span");
            builder.AddAttribute(19, "class", "font-subheadline error-text");
            // AddContent renders this as encoded text, so markup in an error message is shown
            // literally. A null or empty value leaves the span empty.
            builder.AddContent(20, ViewModel.ErrorText);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "id", "formDiv");

            // Frames 23 to 29 are emitted only while loading. When not loading they are simply
            // absent, and the later fixed numbers still line up across renders.
            if (isLoading)
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "id", "loadingAnimationContainer");
                builder.OpenComponent<Animation>(25);
                builder.AddAttribute(26, "AnimationName", "loading");
                builder.AddAttribute(27, "Autoplay", true);
                builder.AddAttribute(28, "Loop", true);
                builder.CloseComponent();
                builder.AddMarkupContent(29, "<div>Loading...</div>");
                builder.CloseElement();
            }

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "id", "formActionsDiv");
            // While loading, the form is still rendered but carries the hideDiv class. Otherwise
            // the class attribute is an empty string.
            builder.AddAttribute(32, "class", isLoading ? "hideDiv" : "");

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "font-title-3 center enter-one-time-div");
            builder.AddContent(35, Fusion.MobileHealthFund.Core.Resources.EnterAOneTimeSecurityCodeToConfirmYourIdentity);
            builder.CloseElement();

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "font-body center");
            builder.AddContent(38, ViewModel.WeSentYourCodeDescription);
            builder.CloseElement();

            builder.OpenComponent<TextField>(39);
            builder.AddAttribute(40, "Label", Fusion.MobileHealthFund.Core.Resources.Code);
            builder.AddAttribute(41, "ErrorText", ViewModel.CodeErrorMessage);
            builder.AddAttribute(42, "Value", ViewModel.Code);
            // Creating the callback with this as the receiver makes Blazor re-render the page
            // after each value change, so the view model's new Code flows back into the field.
            builder.AddAttribute(43, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Code = value));
            builder.CloseComponent();

            // Shows either the resend button (frames 44 to 51) or the countdown text (frames 52 to
            // 54), depending on the view model's flag.
            if (ViewModel.ShowResendButton)
            {
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "retry-button-container center retry-button-padding");
                SvgImg retryIcon = AssetHelper.GetSvgImg("button_icon_retry", null, null, 15, 15);
                builder.OpenComponent<Button>(46);
                builder.AddAttribute(47, "Title", Fusion.MobileHealthFund.Core.Resources.ResendCode);
                builder.AddAttribute(48, "IconLeft", (IImage)retryIcon);
                builder.AddAttribute(49, "Style", ButtonStyle.Pill);
                builder.AddAttribute(50, "WidthAuto", true);
                builder.AddAttribute(51, "Command", ViewModel.ResendCodeCommand);
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "font-body center retry-text-padding");
                builder.AddContent(54, ViewModel.ResendTimerMessage);
                builder.CloseElement();
            }

            // Cancel / Submit buttons
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "button-container-horizontal button-container-padding");
            // Cancel runs CancelInWebCommand and Submit runs NextCommand, so both actions belong
            // to the view model and not to this page.
            builder.OpenComponent<Button>(57);
            builder.AddAttribute(58, "Id", "btnSignIn");
            builder.AddAttribute(59, "Title", Fusion.MobileHealthFund.Core.Resources.Cancel);
            builder.AddAttribute(60, "Command", ViewModel.CancelInWebCommand);
            builder.AddAttribute(61, "Style", ButtonStyle.Secondary);
            builder.CloseComponent();
            builder.OpenComponent<Button>(62);
            builder.AddAttribute(63, "Id", "btnRegister");
            builder.AddAttribute(64, "Title", Fusion.MobileHealthFund.Core.Resources.Submit);
            builder.AddAttribute(65, "Command", ViewModel.NextCommand);
            builder.AddAttribute(66, "Style", ButtonStyle.Primary);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "font-subheadline-semibold muted have-trouble-div");
            builder.AddContent(69, Fusion.MobileHealthFund.Core.Resources.HavingTrouble);
            builder.CloseElement();

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "font-subheadline muted");
            builder.OpenComponent<SmartLabel>(72);
            builder.AddAttribute(73, "DisableMargin", true);
            builder.AddAttribute(74, "Text", Fusion.MobileHealthFund.Core.Resources.IfYouHaveIssuesLoggingInPleaseContactUs);
            builder.CloseComponent();
            builder.CloseElement();

            // Closes the open elements in reverse order. Every OpenElement above needs exactly one
            // matching CloseElement, or the render tree becomes unbalanced.
            builder.CloseElement(); // formActionsDiv
            builder.CloseElement(); // formDiv
            builder.CloseElement(); // container
            builder.CloseElement(); // content
            builder.CloseElement(); // grid
            builder.CloseElement(); // mainDiv
        }

        protected override async Task OnInitializedAsync()
        {
            // The base initialization runs first, before this page's own checks.
            await base.OnInitializedAsync();

            if (AuthenticationHelper.IsAuthenticated)
            {
                // Returning here skips the time-of-day choice. This does no harm, because the page
                // only shows the loading state until navigation completes.
                await NavigationService.Navigate<Fusion.MobileHealthFund.Core.ViewModels.RootViewModel>(null, default);
                return;
            }


            // Uses the local hour from 0 to 23. For example, hour 11 gives morning, 12 and 16 give
            // afternoon, and 17 gives evening.
            int hour = DateTime.Now.Hour;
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
}
