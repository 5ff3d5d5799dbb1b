/*
 * Renders the root-route sign-in start page as a hand-built Blazor render tree, whose membership
 * id and password fields and sign-in, register, forgot-password and terms actions are wired to two
 * MvvmCross view models. During initialization the page takes its view models from
 * NavigationHelper.CurrentViewModel when their types match. It then sends authenticated users on
 * to RootViewModel, or else picks a time-of-day style and initializes both view models. Their
 * PropertyChanged events share one handler that re-renders the page, and Dispose runs their
 * disappear and destroy lifecycle. Static JSInvokable methods let JavaScript drive the same
 * commands through the most recently constructed instance.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Shared;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace MobileHealthFund.Web.Pages
{
    [Layout(typeof(StartLayout))]
    [Route("/")]
    public class Start : ComponentBase, IDisposable
    {
        /// <summary>
        /// Added as a valueless attribute on every element so that scoped CSS selectors match, and
        /// it must equal the attribute written inside the raw Loading markup strings below.
        /// </summary>
        private const string CssScope = "b-gvmwqe6ejh";

        /// <summary>
        /// Start view model from injection, which OnInitializedAsync replaces when the navigation
        /// helper's current view model is a StartViewModel.
        /// </summary>
        [Inject] public StartViewModel ViewModel { get; set; }

        /// <summary>
        /// May likewise be replaced in OnInitializedAsync by the current SignInViewModel, so
        /// navigation state set before this page appeared is kept.
        /// </summary>
        [Inject] public SignInViewModel SignInViewModel { get; set; }

        [Inject] public IUserSettings UserSettings { get; set; }

        [Inject] public IAuthenticationHelper AuthenticationHelper { get; set; }

        [Inject] protected IMvxNavigationService NavigationService { get; set; }


        [Inject] protected NavigationHelper NavigationHelper { get; set; }


        [Inject] public AssetHelper AssetHelper { get; set; }

        public string BackgroundImage = "background_morning.jpg";

        /// <summary>
        /// Becomes the class of the image element, so styling can switch background by time of day;
        /// OnInitializedAsync overwrites the "morning" default.
        /// </summary>
        public string TimePeriod = "morning";

        public Start()
        {
            // Each constructed page overwrites the static reference, so the JSInvokable methods
            // always act on the latest instance, not on whichever one is visible.
            CurrentInstance = this;
        }

        internal static Start CurrentInstance { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Being authenticated counts as busy so the loading animation shows while
            // OnInitializedAsync redirects, instead of a sign-in form flashing up.
            var isBusy = AuthenticationHelper.IsAuthenticated || ViewModel.IsBusy || SignInViewModel.IsBusy;

            // Sequence numbers are fixed literals that Blazor's diffing relies on; each must stay
            // unique and constant for its position even inside conditional branches, so edits must
            // not renumber or reuse them.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "mainDiv");
            // The two-argument AddAttribute writes a boolean-style attribute with no value.
            builder.AddAttribute(2, CssScope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "grid");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "id", "image");
            builder.AddAttribute(8, "class", TimePeriod);
            builder.AddAttribute(9, CssScope);
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "id", "content");
            builder.AddAttribute(13, CssScope);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "container start-signin-container");
            builder.AddAttribute(16, CssScope);

            // Logo
            builder.OpenElement(17, "h1");
            builder.AddAttribute(18, "class", "logo-img-container");
            builder.AddAttribute(19, CssScope);
            builder.OpenElement(20, "img");
            builder.AddAttribute(21, "class", "logo-img");
            builder.AddAttribute(22, "src", AssetHelper.GetSvgPath("logo_default_centred"));
            builder.AddAttribute(23, "width", "100%");
            builder.AddAttribute(24, "alt", Resources.SignIn + " " + Resources.Logo);
            builder.AddAttribute(25, CssScope);
            builder.CloseElement();
            builder.CloseElement();

            // The title block is left out entirely when the resource is null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(Resources.WebSignInTitle))
            {
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, CssScope);
                builder.OpenElement(28, "span");
                builder.AddAttribute(29, "class", "font-page-title center-text horizontal-center prewrap");
                builder.AddAttribute(30, CssScope);
                builder.AddContent(31, Resources.WebSignInTitle);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, CssScope);
            builder.OpenElement(34, "span");
            builder.AddAttribute(35, "class", "font-subheadline error-text");
            builder.AddAttribute(36, CssScope);
            // The error span is always emitted, even when ErrorText is empty, so the layout keeps
            // its place for messages.
            builder.AddContent(37, SignInViewModel.ErrorText);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(38, "\n");

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "id", "formDiv");
            builder.AddAttribute(41, CssScope);

            // Loading block for the busy state; the sign-in form below still renders but is hidden
            // by class.
            if (isBusy)
            {
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "id", "loadingAnimationContainer");
                builder.AddAttribute(44, CssScope);
                builder.OpenComponent<Animation>(45);
                builder.AddAttribute(46, "AnimationName", "loading");
                builder.AddAttribute(47, "Autoplay", true);
                builder.AddAttribute(48, "Loop", true);
                builder.CloseComponent();
                builder.AddMarkupContent(49, "\n");
                builder.AddMarkupContent(50, "<div b-gvmwqe6ejh>Loading...</div>");
                builder.CloseElement();
            }

            // When web-view sign-in is configured, only a loading block appears and the form is
            // never built, because OnInitializedAsync starts sign-in itself; a null Authentication
            // section counts as false.
            if (FundConfiguration.Authentication?.UseWebviewSignin ?? false)
            {
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "id", "loadingAnimationContainer");
                builder.AddAttribute(53, CssScope);
                builder.OpenComponent<Animation>(54);
                builder.AddAttribute(55, "AnimationName", "loading");
                builder.AddAttribute(56, "Autoplay", true);
                builder.AddAttribute(57, "Loop", true);
                builder.CloseComponent();
                builder.AddMarkupContent(58, "\n");
                builder.AddMarkupContent(59, "<div b-gvmwqe6ejh>Loading...</div>");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "id", "formActionsDiv");
                // Hiding by class rather than leaving the form out keeps the TextField components
                // in the tree, so typed values and their state survive a busy period.
                builder.AddAttribute(62, "class", isBusy ? "hideDiv" : "");
                builder.AddAttribute(63, CssScope);

                // Membership id
                builder.OpenComponent<TextField>(64);
                builder.AddAttribute(65, "Id", "username");
                builder.AddAttribute(66, "Label", Resources.MembershipId);
                builder.AddAttribute(67, "InfoText", SignInViewModel.UsernameErrorText);
                builder.AddAttribute(68, "IsError", !string.IsNullOrWhiteSpace(SignInViewModel.UsernameErrorText));
                builder.AddAttribute(69, "Autocomplete", "username");
                builder.AddAttribute(70, "FocusFirst", true);
                // The sign-in command is cast to the async interface that TextField's parameter
                // expects.
                builder.AddAttribute(71, "OnKeyPressCommand", (IMvxAsyncCommand)SignInViewModel.SignInCommand);
                builder.AddAttribute(72, "Value", SignInViewModel.Username);
                // Writes each edit back to the view model; the resulting PropertyChanged then
                // triggers StateHasChanged, which sends the new Value back down.
                builder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    SignInViewModel.Username = value;
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(74, "\n");

                // Password
                builder.OpenComponent<TextField>(75);
                builder.AddAttribute(76, "Id", "password");
                builder.AddAttribute(77, "Label", Resources.Password);
                builder.AddAttribute(78, "InfoText", SignInViewModel.PasswordErrorText);
                builder.AddAttribute(79, "IsError", !string.IsNullOrWhiteSpace(SignInViewModel.PasswordErrorText));
                // The password icon type is set only on this field, not on the membership id
                // field.
                builder.AddAttribute(80, "EntryIconType", EntryIconType.Password);
                builder.AddAttribute(81, "Autocomplete", "current-password");
                builder.AddAttribute(82, "OnKeyPressCommand", (IMvxAsyncCommand)SignInViewModel.SignInCommand);
                builder.AddAttribute(83, "Value", SignInViewModel.Password);
                builder.AddAttribute(84, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    SignInViewModel.Password = value;
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(85, "\n");

                builder.OpenElement(86, "button");
                builder.AddAttribute(87, "id", "forgotPassword");
                builder.AddAttribute(88, "type", "button");
                builder.AddAttribute(89, "class", "start-signin__forgot-password btn-link | u-focus-keyboard--button");
                // The handler awaits the command, so Blazor re-renders after it finishes, not
                // while it is still running.
                builder.AddAttribute(90, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await SignInViewModel.ForgotPasswordCommand.ExecuteAsync();
                }));
                builder.AddAttribute(91, CssScope);
                builder.AddContent(92, Resources.ForgottenPassword);
                builder.CloseElement();
                builder.AddMarkupContent(93, "\n");

                builder.OpenElement(94, "div");
                builder.AddAttribute(95, "class", "button-container");
                builder.AddAttribute(96, CssScope);

                builder.OpenComponent<Button>(97);
                builder.AddAttribute(98, "Id", "btnSignIn");
                builder.AddAttribute(99, "Title", Resources.SignIn);
                builder.AddAttribute(100, "Command", (IMvxAsyncCommand)SignInViewModel.SignInCommand);
                builder.AddAttribute(101, "Style", ButtonStyle.Primary);
                builder.CloseComponent();
                builder.AddMarkupContent(102, "\n");

                builder.OpenComponent<Button>(103);
                builder.AddAttribute(104, "Id", "btnRegister");
                builder.AddAttribute(105, "Title", Resources.Register);
                builder.AddAttribute(106, "Command", (IMvxAsyncCommand)ViewModel.RegisterCommand);
                builder.AddAttribute(107, "Style", ButtonStyle.Secondary);
                builder.CloseComponent();

                builder.CloseElement();
                builder.AddMarkupContent(108, "\n");

                // Terms and conditions
                builder.OpenElement(109, "span");
                builder.AddAttribute(110, "class", "terms-and-conditions-text font-subheadline-muted center");
                builder.AddAttribute(111, CssScope);
                builder.AddContent(112, Resources.TermsAndConditionsPrefixDescription);
                builder.OpenElement(113, "a");
                builder.AddAttribute(114, "id", "linkTermsAndConditions");
                builder.AddAttribute(115, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await SignInViewModel.OpenTermsCommand.ExecuteAsync();
                }));
                builder.AddAttribute(116, CssScope);
                builder.AddContent(117, Resources.TermsAndConditionsLinkText);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(118, "\n");

                // Need help
                builder.OpenElement(119, "div");
                builder.AddAttribute(120, "class", "page__need-help start-need-help-div");
                builder.AddAttribute(121, CssScope);
                if (!string.IsNullOrWhiteSpace(Resources.SignInNeedHelpTitle))
                {
                    builder.OpenElement(122, "div");
                    builder.AddAttribute(123, "class", "font-subheadline-semibold muted");
                    builder.AddAttribute(124, CssScope);
                    builder.AddContent(125, Resources.SignInNeedHelpTitle);
                    builder.CloseElement();
                }
                if (!string.IsNullOrWhiteSpace(Resources.SignInNeedHelpMessage))
                {
                    builder.OpenElement(126, "div");
                    builder.AddAttribute(127, "class", "font-subheadline muted");
                    builder.AddAttribute(128, CssScope);
                    builder.OpenElement(129, "p");
                    builder.AddAttribute(130, CssScope);
                    // Casting to MarkupString renders the resource as raw HTML instead of escaped
                    // text, so it may contain links or formatting.
                    builder.AddContent(131, (MarkupString)Resources.SignInNeedHelpMessage);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement(); // formDiv
            builder.CloseElement(); // container
            builder.CloseElement(); // content
            builder.CloseElement(); // grid
            builder.CloseElement(); // mainDiv
        }

        /// <summary>
        /// Runs once per page instance; view model adoption must come first so every later step
        /// uses the instances the navigation helper holds.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (NavigationHelper.CurrentViewModel is SignInViewModel signInViewModel)
            {
                SignInViewModel = signInViewModel;
            }


            if (NavigationHelper.CurrentViewModel is StartViewModel startViewModel)
            {
                ViewModel = startViewModel;
            }

            await base.OnInitializedAsync();

            // Authenticated users go straight to the root view model, and the return skips the
            // time setup, event subscriptions and view model initialization.
            if (AuthenticationHelper.IsAuthenticated)
            {
                await NavigationService.Navigate<RootViewModel>();
                return;
            }
            // Uses local time. Hour 11 gives morning, hour 12 gives afternoon, 16 is still
            // afternoon, and 17 through 23 give evening.
            var currentDateTime = DateTime.Now;
            var hour = currentDateTime.Hour;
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

            if (SignInViewModel != null)
            {
                // Subscribing before Initialize makes property changes raised during
                // initialization re-render the page.
                SignInViewModel.PropertyChanged += ViewModel_PropertyChanged;
                await SignInViewModel.Initialize();
                SignInViewModel.ViewAppearing();
            }

            if (ViewModel != null)
            {
                // Navigation parameters that reached the start view model are forwarded to the
                // sign-in view model, and only when both exist and the parameters are non-null.
                if (SignInViewModel != null && ViewModel._viewModelNavigationParameters != null)
                {
                    SignInViewModel.Prepare(ViewModel._viewModelNavigationParameters);
                }

                // Both view models share one handler, so a change on either redraws the whole
                // page.
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                await ViewModel.Initialize();
                ViewModel.ViewAppearing();
            }

            // With web-view sign-in, the start view model's sign-in command runs right after
            // initialization, without any user action.
            if (FundConfiguration.Authentication?.UseWebviewSignin ?? false)
            {
                await ViewModel.SignInCommand.ExecuteAsync();
            }
        }

        /// <summary>
        /// Any property name, including a null or empty one, leads to a full re-render.
        /// </summary>
        protected void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StateHasChanged();
        }

        /// <summary>
        /// For each view model that is non-null, the lifecycle unwinds in this order: disappearing,
        /// unsubscribe, disappeared, then destroy.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.ViewDisappearing();
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel.ViewDisappeared();
                ViewModel.ViewDestroy(true);
            }

            if (SignInViewModel != null)
            {
                SignInViewModel.ViewDisappearing();
                SignInViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                SignInViewModel.ViewDisappeared();
                SignInViewModel.ViewDestroy(true);
            }
        }

        /// <summary>
        /// Called from JavaScript; blank or whitespace input is ignored, so a script cannot clear a
        /// value the user already typed.
        /// </summary>
        [JSInvokable]
        public static void SetUsername(string username)
        {
            if (!string.IsNullOrWhiteSpace(username))
            {
                // Goes through the static instance; setting the property raises PropertyChanged,
                // which re-renders that instance.
                CurrentInstance.SignInViewModel.Username = username;
            }
        }

        [JSInvokable]
        public static void SetPassword(string password)
        {
            // Same rule as SetUsername: blank or whitespace passwords are ignored.
            if (!string.IsNullOrWhiteSpace(password))
            {
                CurrentInstance.SignInViewModel.Password = password;
            }
        }

        /// <summary>
        /// Execute starts the command without awaiting it, so the JavaScript caller returns before
        /// sign-in completes.
        /// </summary>
        [JSInvokable]
        public static void SignIn()
        {
            CurrentInstance.SignInViewModel.SignInCommand.Execute();
        }

        [JSInvokable]
        public static void Register()
        {
            // Uses the start view model's register command, the same one the Register button is
            // bound to.
            CurrentInstance.ViewModel.RegisterCommand.Execute();
        }

        [JSInvokable]
        public static void ForgotPassword()
        {
            // Same command as the forgot-password button, but started without being awaited.
            CurrentInstance.SignInViewModel.ForgotPasswordCommand.Execute();
        }

        [JSInvokable]
        public static void TermsAndConditions()
        {
            // Same command as the terms link, started without being awaited.
            CurrentInstance.SignInViewModel.OpenTermsCommand.Execute();
        }
    }
}
