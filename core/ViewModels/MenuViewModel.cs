/*
 * Builds the app's menu and fits it to the signed-in member. The constructor creates the fixed
 * tree of entries. Initialize then loads the membership and the stored person id, and ApplyRules
 * walks the tree, setting each entry's visibility, enabled state and message from the suspension
 * and policy holder flags. The commands open an entry's page by its view model type, log taps and
 * sign out.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Fusion.MobileHealthFund.Core.ViewModels.Appointments;
using Fusion.MobileHealthFund.Core.ViewModels.ChangePassword;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Fusion.MobileHealthFund.Core.ViewModels.TaxStatements;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The menu's entries for the signed-in member. A suspended membership keeps its entries but
    /// can't start a claim, change cover or order a card; a member who is not the policy holder
    /// doesn't see the policy holder's money matters.
    /// </summary>
    public class MenuViewModel : BaseViewModel
    {
        /// <summary>Entries a suspended membership can't use.</summary>
        public static readonly MenuItemType[] SuspendedTypes = { MenuItemType.AddClaim, MenuItemType.ChangeCover, MenuItemType.RequestCard };

        /// <summary>Entries only the policy holder sees.</summary>
        public static readonly MenuItemType[] PolicyHolderTypes =
        {
            MenuItemType.ChangeCover, MenuItemType.ContributionAccounts, MenuItemType.BenefitAccount,
            MenuItemType.Payment, MenuItemType.RebateDeclaration, MenuItemType.TaxStatements,
        };

        private List<MenuItem> _menuItems;

        public MenuViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            // The tree exists from construction. Until Initialize applies the rules, entries keep
            // whatever visibility and enabled state MenuItem starts with.
            MenuItems = BuildMenuItems();
            ShowDetailViewCommand = new MvxAsyncCommand<Type>(viewModelType => NavigationService.Navigate(viewModelType));
            // Uses the same event name and key as the sub menu page, so taps on either page are
            // logged alike.
            SendMenuTappedEventCommand = new MvxCommand<MenuItemType>(type =>
                AnalyticsService.LogEvent("menu_tapped", new Dictionary<string, object> { ["item"] = type.ToString() }));
            SignOutCommand = new MvxAsyncCommand(SignOut);
        }

        public List<MenuItem> MenuItems { get => _menuItems; set => SetProperty(ref _menuItems, value); }

        public IMvxAsyncCommand<Type> ShowDetailViewCommand { get; }

        public IMvxCommand<MenuItemType> SendMenuTappedEventCommand { get; }

        /// <summary>Ends the session here and at the member API.</summary>
        public IMvxAsyncCommand SignOutCommand { get; }

        /// <summary>
        /// Calls the base first, then loads; the membership and the person id must both be
        /// available before the rules are applied.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            try
            {
                var membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                // If no person matches the stored id, the member counts as not the policy holder
                // below.
                var person = membership.ChosenPerson(personId);
                IsMembershipSuspended = membership.IsSuspended;
                ApplyRules(MenuItems, membership.IsSuspended, person?.IsPolicyHolder ?? false);
                // ApplyRules changes the entries in place and the list reference stays the same,
                // so the change has to be announced explicitly for the view to redraw.
                RaisePropertyChanged(nameof(MenuItems));
            }
            catch (Exception exception)
            {
                // On failure the entries keep their earlier state and the error shows instead.
                ErrorText = GetErrorText(exception);
            }
        }

        /// <summary>Sets each entry's visibility and use for the membership's state.</summary>
        public static void ApplyRules(IEnumerable<MenuItem> items, bool isSuspended, bool isPolicyHolder)
        {
            foreach (var item in items)
            {
                // Visibility and enabled state are set independently: for a suspended member who
                // isn't the policy holder, ChangeCover is both hidden and disabled.
                item.IsVisible = isPolicyHolder || !PolicyHolderTypes.Contains(item.Type);
                item.IsEnabled = !isSuspended || !SuspendedTypes.Contains(item.Type);
                // Example: a suspended policy holder sees the ChangeCover, AddClaim and
                // RequestCard entries disabled, each with the suspension message. Every other
                // entry is enabled with no message.
                item.InformationalMessage = item.IsEnabled ? null : Resources.MenuItemUnavailableWhileSuspended;
                // Recurses into the entry's own entries, so the children of a group follow the
                // same rules as top-level entries.
                ApplyRules(item.MenuItems, isSuspended, isPolicyHolder);
            }
        }

        private async Task SignOut()
        {
            try
            {
                await DataService.SignOut(default);
            }
            catch (Exception)
            {
                // The session ends on this device whether or not the member API could be told.
            }
            // The local session is cleared after the call whatever its outcome, because the
            // exception above is swallowed.
            UserSettings.ClearSession();
            // Marks the app as signed out once the stored session is gone.
            AuthenticationHelper.IsAuthenticated = false;
        }

        private static List<MenuItem> BuildMenuItems()
        {
            // Local helper for entries that open a page. Home, SignOut and the two groups are
            // built directly and carry no view model type.
            static MenuItem Page(MenuItemType type, string title, Type viewModelType) =>
                new MenuItem { Type = type, Title = title, ViewModelType = viewModelType };

            // The order here is the menu's order. Membership and Help hold sub-entries. The
            // ChangeCover type sits on the MenuWhatsCovered entry, so the suspension and policy
            // holder rules act on that entry.
            return new List<MenuItem>
            {
                new MenuItem { Type = MenuItemType.Home, Title = Resources.Home },
                new MenuItem
                {
                    Type = MenuItemType.Membership,
                    Title = Resources.MenuMembership,
                    MenuItems = new List<MenuItem>
                    {
                        Page(MenuItemType.ViewPolicy, Resources.MenuPolicyDetails, typeof(PolicyViewModel)),
                        Page(MenuItemType.ViewMembers, Resources.MenuPeopleCovered, typeof(MembersViewModel)),
                        Page(MenuItemType.ChangeCover, Resources.MenuWhatsCovered, typeof(CoverViewModel)),
                        Page(MenuItemType.Benefits, Resources.MenuBenefitLimits, typeof(BenefitsViewModel)),
                        Page(MenuItemType.EditContactDetails, Resources.ContactDetails, typeof(ContactDetailsViewModel)),
                        Page(MenuItemType.CommunicationsPreferences, Resources.MenuCommunicationPreferences, typeof(CommsPrefsViewModel)),
                        Page(MenuItemType.RequestCard, Resources.MenuRequestCard, typeof(RequestCardViewModel)),
                        Page(MenuItemType.ContributionAccounts, Resources.ContributionAccount, typeof(ContributionAccountViewModel)),
                        Page(MenuItemType.BenefitAccount, Resources.BenefitAccount, typeof(BenefitAccountViewModel)),
                        Page(MenuItemType.RebateDeclaration, Resources.MenuRebateDeclaration, typeof(RebateDeclarationDetailsViewModel)),
                        Page(MenuItemType.TaxStatements, Resources.MenuTaxStatements, typeof(TaxStatementsViewModel)),
                    },
                },
                Page(MenuItemType.Claims, Resources.MenuClaimsHistory, typeof(ClaimsViewModel)),
                Page(MenuItemType.AddClaim, Resources.MenuSubmitClaim, typeof(IntroViewModel)),
                Page(MenuItemType.SubmitDocuments, Resources.MenuSubmitDocuments, typeof(DocumentSelectionViewModel)),
                Page(MenuItemType.Inbox, Resources.Inbox, typeof(InboxViewModel)),
                Page(MenuItemType.Payment, Resources.MakeAPayment, typeof(PaymentIntroViewModel)),
                Page(MenuItemType.ChangePassword, Resources.ChangePassword, typeof(CurrentPasswordViewModel)),
                new MenuItem
                {
                    Type = MenuItemType.Help,
                    Title = Resources.MenuHelp,
                    MenuItems = new List<MenuItem>
                    {
                        Page(MenuItemType.HelpAndFaqs, Resources.MenuHelpAndFaqs, typeof(HelpViewModel)),
                        Page(MenuItemType.Contact, Resources.ContactUs, typeof(ContactUsWebViewModel)),
                        Page(MenuItemType.BookAnAppointment, Resources.BookAnAppointmentTitle, typeof(BookAnAppointmentViewModel)),
                        Page(MenuItemType.Feedback, Resources.AppFeedback, typeof(FeedbackSelectionViewModel)),
                        Page(MenuItemType.TermsAndConditions, Resources.TermsAndConditions, typeof(TermsAndConditionsAltViewModel)),
                    },
                },
                new MenuItem { Type = MenuItemType.SignOut, Title = Resources.SignOut },
            };
        }
    }
}
