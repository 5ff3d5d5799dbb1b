/*
 * Renders the member dashboard by building its render tree by hand from a DashboardViewModel
 * parameter and four injected widget view models. On initialisation, signed-out users are sent to
 * the app root. For signed-in users the page subscribes to the dashboard view model's
 * PropertyChanged event, initialises the model once and signals that the view is appearing. From
 * then on, each property change re-renders the page until Dispose removes the handler. The tree
 * holds an optional suspension banner, a greeting with either the person's name or a member
 * selector, optional alerts, the widgets in two columns and app-store links. Picking another
 * member runs the view model's update command and then refreshes the benefits and claims widgets.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using System.Linq;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Widgets;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using Fusion.MobileHealthFund.Core.Helpers;

namespace MobileHealthFund.Web.Pages
{
    public class Dashboard : ComponentBase, IDisposable
    {
        /// <summary>
        /// Added as a valueless attribute to every element this component emits itself, including
        /// the hard-coded markup string after the member selector, so the two spellings must stay
        /// identical; child components such as the widgets are not given it.
        /// </summary>
        private const string ScopeId = "b-v84o6lpntw";

        /// <summary>
        /// The widget view models come from dependency injection rather than from the parent, and
        /// MemberSelected refreshes two of them after the member changes.
        /// </summary>
        [Inject]
        public PolicyWidgetViewModel PolicyWidgetViewModel { get; set; }

        [Inject]
        public BenefitsWidgetViewModel BenefitsWidgetViewModel { get; set; }

        [Inject]
        public InboxWidgetViewModel InboxWidgetViewModel { get; set; }

        [Inject]
        public ClaimsWidgetViewModel ClaimsWidgetViewModel { get; set; }

        /// <summary>
        /// Supplied by the parent. BuildRenderTree dereferences it without a check, so it must be
        /// set before the first render, while OnInitializedAsync and Dispose tolerate null.
        /// </summary>
        [Parameter]
        public DashboardViewModel DashboardViewModel { get; set; }

        [Inject]
        public NavigationHelper NavigationHelper { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        public IAuthenticationHelper AuthenticationHelper { get; set; }

        /// <summary>
        /// Every sequence number is a literal tied to its position in this method. Blazor diffs
        /// successive trees by these numbers, so renumbering, reusing them at other positions or
        /// computing them would break incremental updates; repeats inside the foreach are fine
        /// because they come from the same position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dashboard");
            builder.AddAttribute(2, ScopeId);

            // The suspension banner is independent of the person and membership check below, so it
            // can render even when the rest of the dashboard body does not.
            if (DashboardViewModel.IsMembershipSuspended)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "membershipSuspended-banner font-body-medium");
                builder.AddAttribute(5, ScopeId);

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "membershipSuspended-banner-icon");
                builder.AddAttribute(8, ScopeId);
                builder.OpenElement(9, "svg");
                builder.AddAttribute(10, "alt", "Warning");
                builder.AddAttribute(11, "class", "center margin-auto");
                builder.AddAttribute(12, "height", "16");
                builder.AddAttribute(13, "width", "16");
                builder.AddAttribute(14, ScopeId);
                builder.OpenElement(15, "use");
                builder.AddAttribute(16, "href", AssetHelper.GetSvgPath("alert_warning"));
                builder.AddAttribute(17, ScopeId);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(18, "\n            ");

                builder.OpenElement(19, "span");
                builder.AddAttribute(20, ScopeId);
                builder.OpenComponent<MarkdownLabel>(21);
                builder.AddAttribute(22, "Markdown", Resources.MembershipSuspended);
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }

            // The heading and the whole body render only when both a selected person and a
            // membership exist; otherwise the outer dashboard div holds at most the banner.
            if (DashboardViewModel.SelectedPerson != null && DashboardViewModel.Membership != null)
            {
                // People may be null, so both branches below check for null before counting.
                var people = DashboardViewModel.Membership.People;

                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "dashboard__heading");
                builder.AddAttribute(25, ScopeId);

                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "greeting__header-title-div");
                builder.AddAttribute(28, ScopeId);

                builder.OpenElement(29, "h1");
                builder.AddAttribute(30, "class", "font-page-title");
                builder.AddAttribute(31, ScopeId);
                builder.AddContent(32, Greeting());
                builder.AddMarkupContent(33, ",\n");
                // The name appears in the title only for a single person or a null list. For
                // example, with three people the title reads "Good afternoon," and the names
                // appear in the select instead.
                if (people == null || people.Count() == 1)
                {
                    builder.AddContent(34, DashboardViewModel.SelectedPerson.GivenName);
                }
                builder.CloseElement();

                builder.AddMarkupContent(35, "\n                ");

                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "greeting__header-selector-div");
                builder.AddAttribute(38, ScopeId);
                // This is the complement of the name condition above, so exactly one of the name
                // or the selector is shown.
                if (people != null && people.Count() > 1)
                {
                    builder.OpenElement(39, "select");
                    builder.AddAttribute(40, "class", "font-page-title option-selector dashboard-selector | u-focus-keyboard--button | u-focus-keyboard--focus-rect");
                    // The change event hands the chosen option's value, which is a PersonId, to
                    // MemberSelected.
                    builder.AddAttribute(41, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, MemberSelected));
                    builder.AddAttribute(42, "aria-describedby", Resources.Members);
                    builder.AddAttribute(43, ScopeId);

                    foreach (Person person in people)
                    {
                        // Only the option matching the selected person gets the bare selected
                        // attribute. The two branches otherwise emit the same option, each with
                        // its own sequence numbers.
                        if (person.PersonId == DashboardViewModel.SelectedPerson?.PersonId)
                        {
                            builder.OpenElement(44, "option");
                            builder.AddAttribute(45, "value", person.PersonId);
                            builder.AddAttribute(46, "selected");
                            builder.AddAttribute(47, ScopeId);
                            builder.AddContent(48, person.GivenName);
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(49, "option");
                            builder.AddAttribute(50, "value", person.PersonId);
                            builder.AddAttribute(51, ScopeId);
                            builder.AddContent(52, person.GivenName);
                            builder.CloseElement();
                        }
                    }

                    builder.CloseElement();
                    builder.AddMarkupContent(53, "\n                        <span class=\"u-focus-rect\" b-v84o6lpntw></span>");
                }
                builder.CloseElement();

                builder.CloseElement();

                builder.AddMarkupContent(54, "\n            ");

                builder.OpenElement(55, "h2");
                builder.AddAttribute(56, "class", "font-subheadline");
                builder.AddAttribute(57, ScopeId);
                builder.OpenElement(58, "span");
                builder.AddAttribute(59, "class", "dashboard-member-number");
                builder.AddAttribute(60, ScopeId);
                // The label and the number sit in separate spans so they can carry different
                // classes.
                builder.AddContent(61, Resources.MembershipId + ":");
                builder.CloseElement();
                builder.AddContent(62, " ");
                builder.OpenElement(63, "span");
                builder.AddAttribute(64, "class", "font-body-medium");
                builder.AddAttribute(65, ScopeId);
                builder.AddContent(66, DashboardViewModel.Membership.MembershipId);
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "dashboard__body");
                builder.AddAttribute(69, ScopeId);

                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "dashboard__col1");
                builder.AddAttribute(72, ScopeId);

                // Alert may be null even when ShowAlert is true; every property read uses ?. so a
                // null alert renders an Alert with null text and the default style.
                if (DashboardViewModel.ShowAlert)
                {
                    var alert = DashboardViewModel.Alert;

                    builder.OpenElement(73, "div");
                    builder.AddAttribute(74, "id", "alert-container-div");
                    builder.AddAttribute(75, ScopeId);
                    builder.OpenComponent<MobileHealthFund.Web.Shared.Alert>(76);
                    builder.AddAttribute(77, "Title", alert?.Title);
                    builder.AddAttribute(78, "Text", alert?.Text);
                    builder.AddAttribute(79, "Link", (object)alert?.Link);
                    builder.AddAttribute(80, "Style", (object)(alert?.Style ?? default(AlertStyle)));
                    // A persisted alert is given a null DismissCommand, so no dismiss action
                    // reaches it. Any other alert, including a null one, gets Dismiss.
                    builder.AddAttribute(81, "DismissCommand", (object)(alert?.IsPersisted == true ? null : new Action(Dismiss)));
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                // This alert has a fixed default style and both a link action and a dismiss
                // action, each of which runs a view model command and re-renders.
                if (DashboardViewModel.ShowDependantManagementAlert)
                {
                    builder.OpenElement(82, "div");
                    builder.AddAttribute(83, "id", "alert-container-div");
                    builder.AddAttribute(84, ScopeId);
                    builder.OpenComponent<MobileHealthFund.Web.Shared.Alert>(85);
                    builder.AddAttribute(86, "Title", DashboardViewModel.DependantManagementAlertTitle);
                    builder.AddAttribute(87, "Text", DashboardViewModel.DependantManagementAlertMessage);
                    builder.AddAttribute(88, "LinkCommand", new Action(ViewDependantManagementAlert));
                    builder.AddAttribute(89, "LinkLabel", Resources.ReviewFamilyCover);
                    builder.AddAttribute(90, "Style", (object)default(AlertStyle));
                    builder.AddAttribute(91, "DismissCommand", new Action(DismissDependantManagementAlert));
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.OpenElement(92, "div");
                builder.AddAttribute(93, "id", "benefit-div");
                builder.AddAttribute(94, ScopeId);
                builder.OpenComponent<BenefitsWidget>(95);
                builder.AddAttribute(96, "ViewModel", BenefitsWidgetViewModel);
                // Benefits and inbox receive their commands from the dashboard view model, while
                // claims and policy receive only their view models.
                builder.AddAttribute(97, "Command", DashboardViewModel.BenefitsCommand);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(98, "div");
                builder.AddAttribute(99, "id", "claims-div");
                builder.AddAttribute(100, ScopeId);
                builder.OpenComponent<ClaimsWidget>(101);
                builder.AddAttribute(102, "ViewModel", ClaimsWidgetViewModel);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(103, "div");
                builder.AddAttribute(104, "id", "inbox-div");
                builder.AddAttribute(105, ScopeId);
                builder.OpenComponent<InboxWidget>(106);
                builder.AddAttribute(107, "ViewModel", InboxWidgetViewModel);
                builder.AddAttribute(108, "Command", DashboardViewModel.InboxCommand);
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();

                builder.AddMarkupContent(109, "\n            ");

                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "dashboard__col2");
                builder.AddAttribute(112, ScopeId);

                builder.OpenElement(113, "div");
                builder.AddAttribute(114, "id", "policy-div");
                builder.AddAttribute(115, ScopeId);
                builder.OpenComponent<PolicyWidget>(116);
                builder.AddAttribute(117, "ViewModel", PolicyWidgetViewModel);
                builder.CloseComponent();
                builder.CloseElement();

                // Both URLs are read once, both to decide whether the ads container shows and to
                // choose which badges it contains.
                var appleUrl = DashboardViewModel?.AppleAppStoreUrl;
                var googleUrl = DashboardViewModel?.GooglePlayStoreUrl;

                // The container shows when either URL is non-blank. For example, with only a
                // Google URL the heading and image render with just the Google Play badge.
                if (!string.IsNullOrWhiteSpace(appleUrl) || !string.IsNullOrWhiteSpace(googleUrl))
                {
                    builder.OpenElement(118, "div");
                    builder.AddAttribute(119, "id", "ads-container");
                    builder.AddAttribute(120, ScopeId);

                    builder.OpenElement(121, "div");
                    builder.AddAttribute(122, "class", "adv");
                    builder.AddAttribute(123, ScopeId);

                    builder.OpenElement(124, "div");
                    builder.AddAttribute(125, "class", "adv__main");
                    builder.AddAttribute(126, ScopeId);
                    builder.OpenElement(127, "h2");
                    builder.AddAttribute(128, "class", "adv__heading");
                    builder.AddAttribute(129, ScopeId);
                    builder.AddContent(130, Resources.DownloadAppMobile);
                    builder.CloseElement();
                    builder.AddMarkupContent(131, "\n                                ");
                    builder.OpenElement(132, "div");
                    builder.AddAttribute(133, "class", "adv__image");
                    builder.AddAttribute(134, ScopeId);
                    builder.OpenComponent<SvgImage>(135);
                    builder.AddAttribute(136, "Alt", "");
                    builder.AddAttribute(137, "Id", "undraw_Mobile_app_re_catg_1");
                    builder.AddAttribute(138, "Width", (object)(int?)108);
                    builder.AddAttribute(139, "Height", (object)(int?)92);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent(140, "\n                            ");

                    builder.OpenElement(141, "div");
                    builder.AddAttribute(142, "class", "adv__ctas");
                    builder.AddAttribute(143, ScopeId);

                    // Each badge is gated on its own URL, so an empty or whitespace URL never
                    // produces a link.
                    if (!string.IsNullOrWhiteSpace(appleUrl))
                    {
                        builder.OpenElement(144, "a");
                        builder.AddAttribute(145, "href", DashboardViewModel.AppleAppStoreUrl);
                        builder.AddAttribute(146, "class", "adv__cta-apple");
                        builder.AddAttribute(147, ScopeId);
                        builder.OpenElement(148, "img");
                        builder.AddAttribute(149, "height", "48");
                        builder.AddAttribute(150, "alt", "Download on the App Store");
                        builder.AddAttribute(151, "src", AssetHelper.Get("images/apple_store.png"));
                        builder.AddAttribute(152, ScopeId);
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    if (!string.IsNullOrWhiteSpace(googleUrl))
                    {
                        builder.OpenElement(153, "a");
                        builder.AddAttribute(154, "href", DashboardViewModel.GooglePlayStoreUrl);
                        builder.AddAttribute(155, "class", "adv__cta-google");
                        builder.AddAttribute(156, ScopeId);
                        builder.OpenElement(157, "img");
                        builder.AddAttribute(158, "height", "72");
                        builder.AddAttribute(159, "alt", "Get it on Google Play");
                        builder.AddAttribute(160, "src", AssetHelper.Get("images/google_play.png"));
                        builder.AddAttribute(161, ScopeId);
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        public string Greeting()
        {
            // DateTime.Now uses the local clock of whatever process runs this component, so the
            // greeting follows that machine's time zone.
            var h = DateTime.Now.Hour;

            // Hours 0–11 give morning, 12–16 give afternoon and 17–23 give evening; for example,
            // 16:59 has hour 16 and gives afternoon.
            if (h < 12)
            {
                return Resources.GoodMorning;
            }
            else if (h < 17)
            {
                return Resources.GoodAfternoon;
            }
            else
            {
                return Resources.GoodEvening;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Signed-out users are redirected, and none of the view model work below runs for
            // them.
            if (AuthenticationHelper.IsAuthenticated)
            {
                if (DashboardViewModel != null)
                {
                    // The handler is attached before Initialize so that property changes raised
                    // during initialisation already trigger re-renders.
                    DashboardViewModel.PropertyChanged += ViewModel_PropertyChanged;

                    // Initialisation runs only once for the view model. When the view model was
                    // already initialised, the page re-renders immediately so existing data shows.
                    if (!DashboardViewModel.IsInitialised)
                    {
                        await DashboardViewModel.Initialize();
                    }
                    else
                    {
                        StateHasChanged();
                    }

                    // This is called on every initialisation of the page, whether or not the view
                    // model was initialised now.
                    DashboardViewModel.ViewAppearing();
                }
            }
            else
            {
                // An empty relative URI resolves to the app's base address. Neither forceLoad nor
                // replace is set, so navigation stays client-side and adds a history entry.
                NavigationManager.NavigateTo("", false, false);
            }
        }

        /// <summary>
        /// Blazor calls this when the component is removed. Detaching the handler stops the view
        /// model, which holds a reference through the event, from keeping this page alive or
        /// re-rendering it.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (DashboardViewModel != null)
            {
                DashboardViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Every property change re-renders the whole page, regardless of which property changed.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Runs the view model's dismiss command, then re-renders so the alert's visibility is
        /// re-evaluated.
        /// </summary>
        private void Dismiss()
        {
            DashboardViewModel.DismissAlertCommand.Execute();
            StateHasChanged();
        }

        private void ViewDependantManagementAlert()
        {
            DashboardViewModel.ViewDependantManagementAlertCommand.Execute();
            StateHasChanged();
        }

        private void DismissDependantManagementAlert()
        {
            DashboardViewModel.DismissDependantManagementAlertCommand.Execute();
            StateHasChanged();
        }

        private async void MemberSelected(ChangeEventArgs e)
        {
            // The value is the chosen option's PersonId, rendered as a string, and Int32.Parse
            // turns it back into an id.
            var memberId = e.Value.ToString();

            // The member update finishes before the widgets refresh, so they refresh against the
            // new member; the inbox and policy widgets are not refreshed here.
            await DashboardViewModel.UpdateMemberOnWebCommand.ExecuteAsync(Int32.Parse(memberId));

            await BenefitsWidgetViewModel.Refresh();
            await ClaimsWidgetViewModel.Refresh();

            // A single re-render runs after both refreshes complete.
            StateHasChanged();
        }
    }
}
