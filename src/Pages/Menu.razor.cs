/*
 * Draws the app's main side navigation: a nav element holding a logo and a list with a sign-out
 * link, a home link and one entry per visible item of the bound MenuViewModel, with nested lists
 * for items that have children. Clicks and Enter key presses on every entry go into NavigateHome,
 * SignOut or MenuItemSelected. Those run view-model commands or navigate, and most paths then call
 * CloseMenuAction. The component redraws whenever the view model raises PropertyChanged. After the
 * first render it hands the home link's id and the captured nav element to JavaScript functions on
 * the page.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Extensions;
using MobileHealthFund.Web.Helpers;
using System.ComponentModel;
using Xamarin.Essentials;

namespace MobileHealthFund.Web.Pages
{
    public class Menu : ComponentBase
    {
        /// <summary>
        /// Scope attribute added without a value to every element this component emits, including
        /// the text of raw markup strings, so that the component's scoped style rules match those
        /// elements.
        /// </summary>
        private const string CssScope = "b-lqi4mbldmx";

        [Inject] private IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Filled in by the reference capture while rendering, so it holds a usable element only
        /// once a render has finished; OnAfterRenderAsync passes it to script for that reason.
        /// </summary>
        public ElementReference MainNav;

        [Parameter]
        public MenuViewModel ViewModel { get; set; }

        [Parameter]
        public Action CloseMenuAction { get; set; }

        /// <summary>
        /// Drives both the nav element's collapsed CSS class and its aria-expanded value, so that
        /// true gives "false".
        /// </summary>
        [Parameter]
        public bool Collapsed { get; set; }

        /// <summary>
        /// Yields "sidebar menu-collapsed" when Collapsed is true and "sidebar" otherwise; the
        /// nav's class string puts another "sidebar" in front of this value.
        /// </summary>
        private string SidebarCssClass
        {
            get
            {
                if (Collapsed)
                {
                    return "sidebar menu-collapsed";
                }
                return "sidebar";
            }
        }

        [Inject]
        public NavigationHelper NavigationHelper { get; set; }

        [Inject]
        public MenuHelper MenuHelper { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        [Inject]
        public Acr.UserDialogs.IUserDialogs UserDialogs { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IUserSettings UserSettings { get; set; }

        /// <summary>
        /// Builds the markup by hand; each sequence number names a fixed source position rather
        /// than an element instance. The loops below therefore reuse the same numbers for every
        /// item, and the diff matches items by their order in the loop. Any change to the tree
        /// should keep the numbers literal, unique per position and in source order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            builder.AddAttribute(1, "id", "main-nav");
            builder.AddAttribute(2, "aria-labelledby", "sr-menu-label");
            builder.AddAttribute(3, "data-menu-open-selector", ".menu-nav-open");
            builder.AddAttribute(4, "aria-expanded", Collapsed ? "false" : "true");
            builder.AddAttribute(5, "class", $"sidebar {SidebarCssClass}");
            builder.AddAttribute(6, CssScope);
            builder.AddElementReferenceCapture(7, reference => MainNav = reference);
            // Hidden label that the nav's aria-labelledby points to; because it is a raw markup
            // string, the scope attribute has to be written into the text by hand.
            builder.AddMarkupContent(8, $"<div id=\"sr-menu-label\" hidden {CssScope}>Menu</div>");

            // Without a menu view model on NavigationHelper, only the nav and its hidden label are
            // rendered. The entries below are read from the ViewModel parameter instead.
            if (NavigationHelper.MenuViewModel != null)
            {
                // The source element supplies the logo for viewports between 577 and 1024 pixels
                // wide, and the img serves as the fallback for all other widths.
                builder.OpenElement(9, "picture");
                builder.AddAttribute(10, CssScope);
                builder.OpenElement(11, "source");
                builder.AddAttribute(12, "media", "(max-width: 1024px) and (min-width: 577px)");
                builder.AddAttribute(13, "srcset", AssetHelper.GetSvgPath("logo_reversed_left"));
                builder.AddAttribute(14, "style", "width:32px;height:28px;");
                builder.AddAttribute(15, CssScope);
                builder.CloseElement();
                builder.AddMarkupContent(16, "\n            ");
                builder.OpenElement(17, "img");
                builder.AddAttribute(18, "src", AssetHelper.GetSvgPath("logo_reversed_left"));
                builder.AddAttribute(19, "alt", "Logo");
                builder.AddAttribute(20, "class", "menu-logo");
                builder.AddAttribute(21, CssScope);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(22, "ul");
                builder.AddAttribute(23, "aria-label", "Main Navigation");
                builder.AddAttribute(24, "id", "menu-list");
                builder.AddAttribute(25, "class", "nav flex-column menu-list menu-backgroundcolor");
                builder.AddAttribute(26, CssScope);

                builder.OpenElement(27, "li");
                builder.AddAttribute(28, "class", "menu-list-item");
                builder.AddAttribute(29, "role", "presentation");
                builder.AddAttribute(30, CssScope);
                builder.OpenElement(31, "a");
                // Sign-out is rendered here, outside the loop and with its own handler, so the
                // loop below filters it out.
                builder.AddAttribute(32, "id", WebMenuItemType.SignOut.GetElementId(WebMenuScope.MainMenu));
                builder.AddAttribute(33, "class", "btn btn-menuitem level-1 menu-sign-out | u-focus-keyboard--navigation");
                // A click passes no key code, so SignOut runs unconditionally; a key press passes
                // the key's code, and SignOut ignores everything except Enter and NumpadEnter.
                builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SignOut()));
                builder.AddAttribute(35, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs args) => SignOut(args.Code)));
                // tabindex 0 puts the anchor, which has no href, into the keyboard tab order,
                // which is why every entry also needs a keypress handler.
                builder.AddAttribute(36, "tabindex", "0");
                builder.AddAttribute(37, CssScope);
                builder.OpenElement(38, "svg");
                builder.AddAttribute(39, "alt");
                builder.AddAttribute(40, "class", "menu-icon");
                builder.AddAttribute(41, "height", "24");
                builder.AddAttribute(42, "width", "24");
                builder.AddAttribute(43, CssScope);
                builder.OpenElement(44, "use");
                builder.AddAttribute(45, "href", AssetHelper.GetSvgPath(WebMenuItemType.SignOut));
                builder.AddAttribute(46, CssScope);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(47, "\n                    ");
                builder.OpenElement(48, "span");
                builder.AddAttribute(49, "class", "font-navigation-1 menu-text");
                builder.AddAttribute(50, CssScope);
                builder.AddContent(51, Resources.SignOut);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(52, "\n            ");

                // When selected, menu-selected goes on both the link and its indicator bar;
                // otherwise that class slot is left empty.
                var homeSelected = MenuHelper.IsHome() ? "menu-selected" : "";

                builder.OpenElement(53, "li");
                builder.AddAttribute(54, "class", "menu-list-item");
                builder.AddAttribute(55, CssScope);
                builder.OpenElement(56, "a");
                builder.AddAttribute(57, "id", WebMenuItemType.Home.GetElementId(WebMenuScope.MainMenu));
                builder.AddAttribute(58, "class", $"btn btn-menuitem level-1 {homeSelected} | u-focus-keyboard--navigation");
                builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateHome()));
                builder.AddAttribute(60, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs args) => NavigateHome(args.Code)));
                builder.AddAttribute(61, "tabindex", "0");
                builder.AddAttribute(62, CssScope);
                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", $"indicator level-1 {homeSelected}");
                builder.AddAttribute(65, CssScope);
                builder.CloseElement();
                builder.AddMarkupContent(66, "\n                    ");
                builder.OpenElement(67, "svg");
                builder.AddAttribute(68, "alt");
                builder.AddAttribute(69, "class", "menu-icon");
                builder.AddAttribute(70, "height", "24");
                builder.AddAttribute(71, "width", "24");
                builder.AddAttribute(72, CssScope);
                builder.OpenElement(73, "use");
                builder.AddAttribute(74, "href", AssetHelper.GetSvgPath(WebMenuItemType.Home));
                builder.AddAttribute(75, CssScope);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(76, "\n                    ");
                builder.OpenElement(77, "span");
                builder.AddAttribute(78, "class", "font-navigation-1 menu-text");
                builder.AddAttribute(79, CssScope);
                builder.AddContent(80, Resources.Home);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // Home and SignOut are excluded because they are rendered explicitly above. Items
                // whose IsVisible is false produce no li at all.
                foreach (var item in ViewModel.MenuItems.Where(i => i.Type != MenuItemType.Home && i.Type != MenuItemType.SignOut))
                {
                    // Base id shared by the link, its title span (id plus "-title") and its
                    // submenu list ("submenu-" plus id); MenuItemSelected rebuilds that list id in
                    // order to scroll to it.
                    var itemId = item.Type.GetElementId(WebMenuScope.MainMenu);

                    if (item.IsVisible)
                    {
                        var itemSelected = MenuHelper.IsSelected(item.Type) ? "menu-selected" : "";

                        builder.OpenElement(81, "li");
                        builder.AddAttribute(82, "class", "menu-list-item");
                        builder.AddAttribute(83, "role", "presentation");
                        builder.AddAttribute(84, CssScope);
                        builder.OpenElement(85, "a");
                        // Each foreach iteration gets its own item variable, so every handler's
                        // lambda acts on the item it was created for.
                        builder.AddAttribute(86, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MenuItemSelected(item)));
                        builder.AddAttribute(87, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs args) => MenuItemSelected(item, args.Code)));
                        builder.AddAttribute(88, "tabindex", "0");
                        builder.AddAttribute(89, "id", item.Type.GetElementId(WebMenuScope.MainMenu));
                        // For example, an open and selected item gets "btn btn-menuitem level-1
                        // menu-selected btn-open | u-focus-keyboard--navigation".
                        builder.AddAttribute(90, "class", $"btn btn-menuitem level-1 {itemSelected} {(item.IsOpen ? "btn-open" : "")} | u-focus-keyboard--navigation");
                        // Blazor leaves out an attribute whose value is null, so aria-expanded
                        // appears only on items with a submenu.
                        builder.AddAttribute(91, "aria-expanded", item.HasSubMenu ? (item.IsOpen ? "true" : "false") : null);
                        builder.AddAttribute(92, CssScope);
                        builder.OpenElement(93, "div");
                        builder.AddAttribute(94, "class", $"indicator level-1 {itemSelected}");
                        builder.AddAttribute(95, CssScope);
                        builder.CloseElement();
                        builder.AddMarkupContent(96, "\n\n                            ");
                        builder.OpenElement(97, "svg");
                        builder.AddAttribute(98, "alt");
                        builder.AddAttribute(99, "class", "menu-icon");
                        builder.AddAttribute(100, "height", "24");
                        builder.AddAttribute(101, "width", "24");
                        builder.AddAttribute(102, CssScope);
                        builder.OpenElement(103, "use");
                        builder.AddAttribute(104, "href", AssetHelper.GetSvgPath(item.Type));
                        builder.AddAttribute(105, CssScope);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(106, "\n\n                            ");
                        builder.OpenElement(107, "span");
                        builder.AddAttribute(108, "id", $"{itemId}-title");
                        builder.AddAttribute(109, "class", "font-navigation-1 menu-text");
                        builder.AddAttribute(110, CssScope);
                        builder.AddContent(111, item.Title);
                        builder.CloseElement();

                        // The arrow depends on a non-empty children list, while the nested list
                        // below depends on HasSubMenu. The arrow's class switches between
                        // menu-close and menu-open with IsOpen.
                        if (item.MenuItems != null && item.MenuItems.Count > 0)
                        {
                            builder.OpenElement(112, "svg");
                            builder.AddAttribute(113, "alt");
                            builder.AddAttribute(114, "class", $"menu-arrow {(item.IsOpen ? "menu-close" : "menu-open")}");
                            builder.AddAttribute(115, "aria-hidden", $"{(item.IsOpen ? "false" : "true")} | u-focus-keyboard--navigation");
                            builder.AddAttribute(116, CssScope);
                            builder.OpenElement(117, "use");
                            builder.AddAttribute(118, "href", AssetHelper.GetSvgPath("menu_more"));
                            builder.AddAttribute(119, CssScope);
                            builder.CloseElement();
                            builder.CloseElement();
                        }

                        // Closes the link, so the nested list that follows sits inside the li but
                        // after the link.
                        builder.CloseElement();

                        // For items with a submenu the nested list is always in the tree, and
                        // IsOpen only switches its wrapper between menu--show and menu--hide.
                        // Showing or hiding it therefore needs nothing more than a re-render.
                        if (item.HasSubMenu)
                        {
                            builder.OpenElement(120, "div");
                            builder.AddAttribute(121, "class", item.IsOpen ? "menu--show" : "menu--hide");
                            builder.AddAttribute(122, CssScope);
                            builder.OpenElement(123, "ul");
                            builder.AddAttribute(124, "id", $"submenu-{itemId}");
                            builder.AddAttribute(125, "role", "menu");
                            builder.AddAttribute(126, "class", "menu-list");
                            builder.AddAttribute(127, CssScope);

                            // Only visible children appear; they get level-2 classes and use the
                            // same MenuItemSelected handler as top-level entries.
                            foreach (var subMenuItem in item.MenuItems.Where(i => i.IsVisible))
                            {
                                var subItemId = subMenuItem.Type.GetElementId(WebMenuScope.MainMenu);
                                var subItemSelected = MenuHelper.IsSelected(subMenuItem.Type) ? "menu-selected" : "";

                                builder.OpenElement(128, "li");
                                builder.AddAttribute(129, "class", "menu-list-item");
                                builder.AddAttribute(130, "role", "presentation");
                                builder.AddAttribute(131, CssScope);
                                builder.OpenElement(132, "a");
                                builder.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MenuItemSelected(subMenuItem)));
                                builder.AddAttribute(134, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs args) => MenuItemSelected(subMenuItem, args.Code)));
                                builder.AddAttribute(135, "tabindex", "0");
                                builder.AddAttribute(136, "id", subMenuItem.Type.GetElementId(WebMenuScope.MainMenu));
                                builder.AddAttribute(137, "class", $"btn btn-menuitem btn-open level-2 {subItemSelected} | u-focus-keyboard--navigation");
                                // Points at the title span that receives the matching id a few
                                // lines below.
                                builder.AddAttribute(138, "aria-labelledby", $"{subItemId}-title");
                                builder.AddAttribute(139, CssScope);
                                builder.OpenElement(140, "div");
                                builder.AddAttribute(141, "class", $"indicator level-2 {subItemSelected}");
                                builder.AddAttribute(142, CssScope);
                                builder.CloseElement();
                                builder.AddMarkupContent(143, "\n                                                ");
                                builder.OpenElement(144, "svg");
                                builder.AddAttribute(145, "alt");
                                builder.AddAttribute(146, "class", "menu-icon");
                                builder.AddAttribute(147, "height", "24");
                                builder.AddAttribute(148, "width", "24");
                                builder.AddAttribute(149, CssScope);
                                builder.OpenElement(150, "use");
                                builder.AddAttribute(151, "href", AssetHelper.GetSvgPath(subMenuItem.Type));
                                builder.AddAttribute(152, CssScope);
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.AddMarkupContent(153, "\n                                                ");
                                builder.OpenElement(154, "span");
                                builder.AddAttribute(155, "id", $"{subItemId}-title");
                                builder.AddAttribute(156, "class", "font-navigation-2 menu-text");
                                builder.AddAttribute(157, CssScope);
                                builder.AddContent(158, subMenuItem.Title);
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.CloseElement();
                            }

                            builder.CloseElement();
                            builder.CloseElement();
                        }

                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        protected async override Task OnInitializedAsync()
        {
            // ViewModel must be supplied before initialization, since it is dereferenced without a
            // check; any PropertyChanged it raises, whatever property it names, triggers a full
            // redraw.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            await Task.CompletedTask;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs only after the first render, because MainNav holds no element before then.
                // Focus goes first to the home link by its generated id. The nav element is then
                // handed to menu.applyToElement, and document.menu.enableButtons is called last.
                await jsRuntime.InvokeVoidAsync("SetFocusToElement", WebMenuItemType.Home.GetElementId(WebMenuScope.MainMenu));
                await jsRuntime.InvokeVoidAsync("menu.applyToElement", MainNav);
                await jsRuntime.InvokeVoidAsync("document.menu.enableButtons");
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            StateHasChanged();
        }

        private async Task NavigateHome(string keyCode = default(string))
        {
            // A null key code means the call came from a click. For a key press only Enter and
            // NumpadEnter continue, so "Space" or "Tab", for example, return without navigating.
            if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter")
            {
                return;
            }

            await Task.CompletedTask;

            // Navigates to the relative address "home" and then lets the owner close the menu.
            NavigationManager.NavigateTo("home");

            CloseMenuAction?.Invoke();
        }

        private async Task SignOut(string keyCode = default(string))
        {
            if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter")
            {
                return;
            }

            // The tap is reported first, and navigation waits until the sign-out command has
            // finished.
            ViewModel.SendMenuTappedEventCommand.Execute(MenuItemType.SignOut);

            await ViewModel.SignOutCommand.ExecuteAsync();

            // Falls back to an empty address when there are no authentication settings or the
            // configured sign-out URI is blank.
            var uri = string.IsNullOrWhiteSpace(FundConfiguration.Authentication?.SignOutUri) ? "" : FundConfiguration.Authentication.SignOutUri;

            NavigationManager.NavigateTo(uri);

            CloseMenuAction?.Invoke();
        }

        private async Task MenuItemSelected(MenuItem item, string keyCode = default(string))
        {
            if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter")
            {
                return;
            }

            var rootViewModel = NavigationHelper.RootViewModel;

            // The tap is reported for every selection, enabled or not, before any action runs.
            ViewModel?.SendMenuTappedEventCommand.Execute(item.Type);

            // An enabled item takes the first of three actions that applies: open its view model
            // type as a detail view, else run its own function, else toggle its children. Only the
            // first two close the menu, so opening or collapsing a group keeps the menu up.
            if (item.IsEnabled)
            {
                if (item.ViewModelType != null)
                {
                    await rootViewModel.ShowDetailViewCommand.ExecuteAsync(item.ViewModelType);

                    CloseMenuAction?.Invoke();
                }
                else if (item.MenuFunction != null)
                {
                    await item.MenuFunction();

                    CloseMenuAction?.Invoke();
                }
                else if (item.MenuItems != null && item.MenuItems.Any())
                {
                    // Flipping IsOpen is all it takes to open or collapse a group, because the
                    // render switches the wrapper class and the arrow from this flag.
                    item.IsOpen = !item.IsOpen;
                    if (item.IsOpen)
                    {
                        var itemId = item.Type.GetElementId(WebMenuScope.MainMenu);
                        var subMenuId = $"submenu-{itemId}";
                        // The await yields back to event handling, which re-renders with the
                        // wrapper now set to menu--show. The delay gives that render time to reach
                        // the page before the script looks up the list by id.
                        await Task.Delay(100);
                        await jsRuntime.InvokeVoidAsync("ScrollToIdIfNeeded", subMenuId);
                    }
                }
            }
            else if (!string.IsNullOrWhiteSpace(item.InformationalMessage))
            {
                // A disabled item only shows its informational message in an alert, and does
                // nothing when that message is blank.
                await UserDialogs.AlertAsync(new Acr.UserDialogs.AlertConfig() { Title = item.InformationalMessage, OkText = Resources.Ok });
            }
        }
    }
}
