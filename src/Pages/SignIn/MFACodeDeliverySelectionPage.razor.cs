/*
 * Renders the sign-in step where a user picks how a one-time multi-factor code is delivered,
 * building the markup by hand with a RenderTreeBuilder instead of a Razor template. On
 * initialization, an already-authenticated user is sent to the root view model; otherwise the
 * current hour picks a morning, afternoon or evening class for the background image element.
 * BuildRenderTree lays out nested containers and hands off to helper methods for the logo, error
 * text, loading animation, channel choice, buttons and help text. With more than one available
 * authenticator the user chooses through radio inputs whose change handler stores the choice on
 * the view model; with exactly one, that channel is described instead. Cancel and Next are bound
 * to commands on the view model.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MobileHealthFund.Web.Shared;

using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.SignIn
{
    [Layout(typeof(StartLayout))]
    [Route("/signin/mfacodedeliveryselection")]

    public class MFACodeDeliverySelectionPage : ViewModelComponent<MFACodeDeliverySelectionViewModel>
    {
        /// <summary>
        /// Added as a value-less attribute to every element this page opens, so that style rules
        /// scoped to this attribute match the hand-built markup; child components such as Animation
        /// and SvgImage are not given it.
        /// </summary>
        private const string CssScope = "b-dmns8z9l2r";

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        public string BackgroundImage  = "background_morning.jpg";
        /// <summary>
        /// Used as the class of the image element and set by OnInitializedAsync; "morning" is the
        /// value until initialization replaces it.
        /// </summary>
        public string TimePeriod = "morning";

        /// <summary>
        /// The base initialization runs first so the view model is ready before any check here
        /// reads state or navigates.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // An already-authenticated user has no reason to pick a code channel, so navigation
            // goes to the root and the return skips the time-of-day setup.
            if (AuthenticationHelper.IsAuthenticated)
            {
                await NavigationService.Navigate<RootViewModel>();
                return;
            }
            // Uses the local clock of the machine running the component, so the greeting period
            // follows that time zone.
            var hour = DateTime.Now.Hour; 

            // Ranges cover every hour: 0 to 11 is morning, 12 to 16 is afternoon, and 17 to 23
            // falls to evening; for example hour 14 gives "afternoon" and hour 17 gives "evening".
            if (hour < 12)
            {
                TimePeriod = "morning";
            }
            else if (hour >= 12 && hour < 17)
            {
                TimePeriod = "afternoon";
            }
            else
            {
                TimePeriod = "evening";
            }
        }

        /// <summary>
        /// Each radio input's change handler calls this with the authenticator captured for that
        /// option, so the selection is kept on the view model rather than in the page.
        /// </summary>
        private void OnAuthSelected(MfaAuthenticator sender)
        {
            ViewModel.SelectedMfaAuth = sender;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Loading is shown both while the view model is busy and when the user is already
            // authenticated, covering the moment before the redirect from initialization
            // completes.
            var isLoading = AuthenticationHelper.IsAuthenticated || ViewModel.IsBusy;

            // Sequence numbers are fixed literals tied to each source position, which lets Blazor
            // diff successive renders; they must stay constant rather than be computed at run
            // time.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "mainDiv");
            builder.AddAttribute(2, CssScope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "grid");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "id", "image");
            builder.AddAttribute(8, "class", TimePeriod);
            builder.AddAttribute(9, CssScope);
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "id", "content");
            builder.AddAttribute(13, CssScope);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "container start-signin-container");
            builder.AddAttribute(16, CssScope);

            RenderLogo(builder);
            RenderError(builder);

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "id", "formDiv");
            builder.AddAttribute(35, CssScope);

            // The loading animation is added alongside the form rather than in its place.
            if (isLoading)
            {
                RenderLoading(builder);
            }

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "id", "formActionsDiv");
            // The form actions are always rendered and only hidden by the "hideDiv" class while
            // loading, so their component state persists across the busy period.
            builder.AddAttribute(47, "class", isLoading ? "hideDiv" : "");
            builder.AddAttribute(48, CssScope);

            // With two or more authenticators the user must choose; with exactly one, that one is
            // described; with none, FirstOrDefault yields null and no channel content is rendered,
            // though the buttons and help still appear.
            if (ViewModel.AvailableMfaAuthenticators.Count > 1)
            {
                RenderChannelChoice(builder);
            }
            else
            {
                var single = ViewModel.AvailableMfaAuthenticators.FirstOrDefault();
                if (single != null)
                {
                    RenderSingleChannel(builder, single);
                }
            }

            RenderButtons(builder);
            RenderHelp(builder);

            builder.CloseElement(); // formActionsDiv
            builder.CloseElement(); // formDiv
            builder.CloseElement(); // container
            builder.CloseElement(); // content
            builder.CloseElement(); // grid
            builder.CloseElement(); // mainDiv
        }

        private void RenderLogo(RenderTreeBuilder builder)
        {
            builder.OpenElement(17, "h1");
            builder.AddAttribute(18, CssScope);
            builder.OpenElement(19, "img");
            builder.AddAttribute(20, "class", "logo-img");
            builder.AddAttribute(21, "src", AssetHelper.GetSvgPath("logo_default_centred"));
            builder.AddAttribute(22, "width", "100%");
            builder.AddAttribute(23, "alt", Resources.SignIn + " " + Resources.Logo);
            builder.AddAttribute(24, CssScope);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderError(RenderTreeBuilder builder)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, CssScope);
            builder.OpenElement(28, "span");
            builder.AddAttribute(29, "class", "font-subheadline error-text");
            builder.AddAttribute(30, CssScope);
            builder.AddContent(31, ViewModel.ErrorText);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderLoading(RenderTreeBuilder builder)
        {
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "id", "loadingAnimationContainer");
            builder.AddAttribute(38, CssScope);
            builder.OpenComponent<Animation>(39);
            builder.AddAttribute(40, "AnimationName", "loading");
            builder.AddAttribute(41, "Autoplay", true);
            builder.AddAttribute(42, "Loop", true);
            builder.CloseComponent();
            // The scope attribute is concatenated into raw markup here because AddMarkupContent
            // inserts the HTML string as is, and the inner div would otherwise miss the scoped
            // styles.
            builder.AddMarkupContent(44, "<div " + CssScope + ">Loading...</div>");
            builder.CloseElement();
        }

        private void RenderChannelChoice(RenderTreeBuilder builder)
        {
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "font-title-3 center enter-one-time-div");
            builder.AddAttribute(51, CssScope);
            builder.AddContent(52, Resources.ConfirmYourIdentityViaSecurityCode);
            builder.CloseElement();

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "font-body center");
            builder.AddAttribute(55, CssScope);
            builder.AddContent(56, ViewModel.YouCanReceiveMfaCodeDescription);
            builder.CloseElement();

            builder.OpenElement(58, "fieldset");
            builder.AddAttribute(59, CssScope);
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", " justify-content-center radio-list-container");
            builder.AddAttribute(62, "id", "communicationContainer");
            builder.AddAttribute(63, CssScope);

            foreach (var mfaAuth in ViewModel.AvailableMfaAuthenticators)
            {
                // Only an exact "sms" channel gets the phone option; any other channel value is
                // rendered as an email option.
                if (mfaAuth.OobChannel.Equals("sms"))
                {
                    RenderChannelOption(builder, mfaAuth, "smsRadio", CommunicationMethod.Sms, "button_icon_mobile", Resources.Phone);
                }
                else
                {
                    RenderChannelOption(builder, mfaAuth, "emailRadio", CommunicationMethod.Email, "button_icon_email", Resources.Email);
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderChannelOption(RenderTreeBuilder builder, MfaAuthenticator mfaAuth, string radioId, CommunicationMethod method, string iconId, string text)
        {
            builder.OpenElement(64, "input");
            builder.AddAttribute(65, "type", "radio");
            // The lambda captures the loop's current authenticator, so each radio reports its own
            // item when changed.
            builder.AddAttribute(66, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnAuthSelected(mfaAuth)));
            // All options share this name, so the browser lets only one radio in the group be
            // checked at a time.
            builder.AddAttribute(67, "name", "radioCommunication");
            builder.AddAttribute(68, "class", "form-check-input visuallyhidden");
            builder.AddAttribute(69, "id", radioId);
            // The attribute name is passed with an upper-case V, and the enum value is handed to
            // the builder as the attribute value.
            builder.AddAttribute(70, "Value", method);
            builder.AddAttribute(71, CssScope);
            builder.CloseElement();

            builder.OpenElement(73, "label");
            builder.AddAttribute(74, "class", "font-subheadline");
            // The label points at the radio by id, so clicking the icon or text selects the
            // visually hidden input.
            builder.AddAttribute(75, "for", radioId);
            builder.AddAttribute(76, CssScope);
            builder.OpenComponent<SvgImage>(77);
            builder.AddAttribute(78, "Id", iconId);
            builder.AddAttribute(79, "Width", (int?)40);
            builder.AddAttribute(80, "Height", (int?)40);
            builder.AddAttribute(81, "ClassName", "horizontal-center");
            builder.CloseComponent();
            builder.OpenElement(83, "span");
            builder.AddAttribute(84, "class", "button-text");
            builder.AddAttribute(85, CssScope);
            builder.AddContent(86, text);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderSingleChannel(RenderTreeBuilder builder, MfaAuthenticator authenticator)
        {
            // Only an exact "email" channel takes the email wording and icon; any other channel,
            // including "sms", gets the SMS text and icon.
            var isEmail = authenticator.OobChannel.Equals("email");

            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "id", "title");
            builder.AddAttribute(112, "class", "font-title-3 center-text content-card__content-container-margin-top");
            builder.AddAttribute(113, CssScope);
            // The resource string is a format template, and the authenticator's masked name is
            // placed into it, so the user sees which address or number will receive the code.
            builder.AddContent(114, isEmail
                ? string.Format(Resources.RegistrationCodeViaEmailWithMask, authenticator.MaskedName)
                : string.Format(Resources.RegistrationCodeViaSmsWithMask, authenticator.MaskedName));
            builder.CloseElement();

            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "center-text feature-content-icon");
            builder.AddAttribute(118, CssScope);
            builder.OpenComponent<SvgImage>(119);
            builder.AddAttribute(120, "Id", isEmail ? "content_email" : "content_sms");
            builder.AddAttribute(121, "Width", (int?)75);
            builder.AddAttribute(122, "Height", (int?)75);
            builder.AddAttribute(123, "ClassName", "horizontal-center");
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderButtons(RenderTreeBuilder builder)
        {
            builder.OpenElement(130, "div");
            builder.AddAttribute(131, "class", "button-container-horizontal button-container-padding");
            builder.AddAttribute(132, CssScope);

            // Cancel and Next are bound to view model commands, so what each button does lives in
            // the view model rather than in this page.
            builder.OpenComponent<Button>(133);
            builder.AddAttribute(134, "Id", "btnCancel");
            builder.AddAttribute(135, "Title", Resources.Cancel);
            builder.AddAttribute(136, "Command", ViewModel.CancelInWebCommand);
            builder.AddAttribute(137, "Style", ButtonStyle.Secondary);
            builder.CloseComponent();

            builder.OpenComponent<Button>(139);
            builder.AddAttribute(140, "Id", "btnNext");
            builder.AddAttribute(141, "Title", Resources.Next);
            // Next is rendered in the single-channel case too, even though no radio change has set
            // a selection there.
            builder.AddAttribute(142, "Command", ViewModel.NextCommand);
            builder.AddAttribute(143, "Style", ButtonStyle.Primary);
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void RenderHelp(RenderTreeBuilder builder)
        {
            builder.OpenElement(145, "div");
            builder.AddAttribute(146, "class", "font-subheadline-semibold muted have-trouble-div");
            builder.AddAttribute(147, CssScope);
            builder.AddContent(148, Resources.HavingTrouble);
            builder.CloseElement();

            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "font-subheadline muted");
            builder.AddAttribute(152, CssScope);
            // SmartLabel is given the contact text with its margin disabled so it sits directly
            // under the "having trouble" heading.
            builder.OpenComponent<SmartLabel>(153);
            builder.AddAttribute(154, "DisableMargin", true);
            builder.AddAttribute(155, "Text", Resources.IfYouHaveIssuesLoggingInPleaseContactUs);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
