/*
 * Bundles seven shared services into one object, so a view model takes a single constructor
 * parameter in place of seven. BvmConstructor only stores what it is given in read-only properties
 * set once in its constructor; nothing is checked or created.
 */
using Acr.UserDialogs;
using Fusion.MobileHealthFund.Core.Helpers;
using MvvmCross.Navigation;

namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>The shared services every view model is built with, handed over in one piece.</summary>
    public interface IBvmConstructor
    {
        IMvxNavigationService NavigationService { get; }
        IDataService DataService { get; }
        IUserSettings UserSettings { get; }
        IGlobalSettings GlobalSettings { get; }
        IAnalyticsService AnalyticsService { get; }
        IUserDialogs UserDialogs { get; }
        IAuthenticationHelper AuthenticationHelper { get; }
    }

    /// <summary>
    /// The properties never change after construction, so every view model built with one instance
    /// shares the same services.
    /// </summary>
    public class BvmConstructor : IBvmConstructor
    {
        /// <summary>
        /// Each argument is stored as given, null included; the container choosing the constructor
        /// supplies them.
        /// </summary>
        public BvmConstructor(
            IMvxNavigationService navigationService,
            IDataService dataService,
            IUserSettings userSettings,
            IGlobalSettings globalSettings,
            IAnalyticsService analyticsService,
            IUserDialogs userDialogs,
            IAuthenticationHelper authenticationHelper)
        {
            NavigationService = navigationService;
            DataService = dataService;
            UserSettings = userSettings;
            GlobalSettings = globalSettings;
            AnalyticsService = analyticsService;
            UserDialogs = userDialogs;
            AuthenticationHelper = authenticationHelper;
        }

        public IMvxNavigationService NavigationService { get; }
        public IDataService DataService { get; }
        public IUserSettings UserSettings { get; }
        public IGlobalSettings GlobalSettings { get; }
        public IAnalyticsService AnalyticsService { get; }
        public IUserDialogs UserDialogs { get; }
        public IAuthenticationHelper AuthenticationHelper { get; }
    }
}
