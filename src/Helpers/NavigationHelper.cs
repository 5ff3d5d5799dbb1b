/*
 * Holds the web app's shared navigation state: menu, dashboard and root view models, a list-based
 * main stack of visited view models and a stack of modal ones. All of these live in static fields
 * shared by every instance. Instance getters lazily resolve each view model from a service scope
 * the helper creates. Static setters swap a view model in and raise a static PropertyChanged so
 * listeners re-render. The constructor hooks RemoveFromStack into the custom navigation service.
 * ChildPageRedirectViewModelType maps a detail or step page to the page it belongs under.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Blazored.Modal;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MobileHealthFund.Web.Services;
using MvvmCross;
using MvvmCross.Navigation;

namespace MobileHealthFund.Web.Helpers
{
    public class NavigationHelper
    {
        private IMvxNavigationService _navigationService;
        private NavigationManager _navigationManager;
        private IServiceScope _scope;

        private static MenuViewModel _menuViewModel;
        private static DashboardViewModel _dashboardViewModel;
        private static RootViewModel _rootViewModel;

        public NavigationHelper(IMvxNavigationService navigationService, NavigationManager navigationManager, IServiceScopeFactory serviceScopeFactory)
        {
            _navigationService = navigationService;
            _navigationManager = navigationManager;
            // The lazy getters resolve their view models from this scope, which is kept for the
            // helper's lifetime.
            _scope = serviceScopeFactory.CreateScope();

            // Only the app's own NavigationService exposes the callback; with any other
            // implementation, RemoveFromStack is not wired up.
            if (_navigationService is NavigationService ns)
                ns.RemoveFromStackFunc = RemoveFromStack;
        }

        /// <summary>
        /// For example, InboxMessageViewModel maps to InboxViewModel and DocumentSummaryViewModel
        /// maps to DocumentSelectionViewModel. A type with no rule comes back unchanged.
        /// </summary>
        public Type ChildPageRedirectViewModelType(Type pageType)
        {
            Console.WriteLine("pageType " + pageType.FullName);

            if (pageType == typeof(InboxMessageViewModel))
            {
                return typeof(InboxViewModel);
            }

            if (pageType == typeof(BenefitViewModel))
            {
                return typeof(BenefitsViewModel);
            }

            if (pageType == typeof(ClaimViewModel))
            {
                return typeof(ClaimsViewModel);
            }

            if (pageType == typeof(UpdateAddressViewModel) || pageType == typeof(UpdatePhoneViewModel) || pageType == typeof(UpdateContributionAccountViewModel)
                || pageType == typeof(UpdateEmailAddressViewModel))
            {
                return typeof(ContactDetailsViewModel);
            }

            if (pageType == typeof(UpdateServiceCoverCommsPrefs) || pageType == typeof(UpdatePromosOffersCommsPrefs)
                || pageType == typeof(UpdateResearchSurveyCommsPrefs))
            {
                return typeof(CommsPrefsViewModel);
            }

            if (pageType == typeof(DocumentImagesViewModel) || pageType == typeof(DocumentReferenceViewModel)
                || pageType == typeof(DocumentIntroViewModel) || pageType == typeof(DocumentSummaryViewModel))
            {
                return typeof(DocumentSelectionViewModel);
            }

            if (pageType == typeof(FeedbackMessageViewModel) || pageType == typeof(FeedbackSuccessViewModel)
                || pageType == typeof(FeedbackSummaryViewModel))
            {
                return typeof(FeedbackSelectionViewModel);
            }

            if (pageType == typeof(ReferenceEntryViewModel) || pageType == typeof(SummaryViewModel))
            {
                return typeof(IntroViewModel);
            }

            return pageType;
        }
        
        public MenuViewModel MenuViewModel
        {
            get
            {
                // The first read from any instance resolves and initialises the view model; later
                // reads reuse the static field.
                if (_menuViewModel is null)
                {
                    _menuViewModel = _scope.ServiceProvider.GetRequiredService<MenuViewModel>();
                    _menuViewModel.Initialize();
                }
                return _menuViewModel;
            }
        }

        /// <summary>
        /// Replaces the shared menu, initialises it, then tells static PropertyChanged listeners, so
        /// the menu they render has its entries for the member signed in now.
        /// </summary>
        public static async Task SetMenuViewModel(MenuViewModel viewModel)
        {
            _menuViewModel = viewModel;
            await viewModel.Initialize();
            NotifyPropertyChanged(nameof(MenuViewModel));
        }

        public DashboardViewModel DashboardViewModel
        {
            get
            {
                if (_dashboardViewModel is null)
                {
                    _dashboardViewModel = _scope.ServiceProvider.GetRequiredService<DashboardViewModel>();
                    _dashboardViewModel.Initialize();
                }
                return _dashboardViewModel;
            }
        }
        
        /// <summary>
        /// Unlike SetMenuViewModel, this does not initialise the view model it is given.
        /// </summary>
        public static void SetDashboardViewModel(DashboardViewModel viewModel)
        {
            _dashboardViewModel = viewModel;
            NotifyPropertyChanged(nameof(DashboardViewModel));
        }

        public RootViewModel RootViewModel
        {
            get
            {
                if (_rootViewModel is null)
                {
                    _rootViewModel = _scope.ServiceProvider.GetRequiredService<RootViewModel>();
                    _rootViewModel.Initialize();
                }
                return _rootViewModel;
            }
        }
        
        public static void SetRootViewModel(RootViewModel viewModel)
        {
            _rootViewModel = viewModel;
            NotifyPropertyChanged(nameof(RootViewModel));
        }

        /// <summary>
        /// Entries are appended by SetCurrentViewModel, so the newest is last; this is null while
        /// the list is empty.
        /// </summary>
        public BaseViewModel CurrentViewModel => MainNavigationStack.LastOrDefault();
        
        public static void SetCurrentViewModel(BaseViewModel viewModel)
        {
            // Appends without checking for duplicates, so revisiting a screen adds another entry
            // of the same type.
            MainNavigationStack.Add(viewModel);
        }

        public static void SetCurrentModalViewModel(BaseViewModel viewModel)
        {
            ModalNavigationStack.Push(viewModel);
        }

        /// <summary>
        /// On a Stack, FirstOrDefault yields the most recently pushed item, as Peek would, or null
        /// when no dialog has been opened.
        /// </summary>
        public BaseViewModel CurrentModalViewModel => ModalNavigationStack.FirstOrDefault();

        /// <summary>
        /// Instance-level, unlike the stacks, so each helper tracks its own open modal component
        /// and reference.
        /// </summary>
        public ComponentBase? CurrentModalComponent { get; set; }
        public IModalReference? CurrentModalReference { get; set; }

        /// <summary>
        /// A List rather than a Stack, so RemoveFromStack can drop entries from any position.
        /// </summary>
        public static List<BaseViewModel> MainNavigationStack { get; } = new List<BaseViewModel>();
        public static Stack<BaseViewModel> ModalNavigationStack { get; } = new Stack<BaseViewModel>();
    
        public static event PropertyChangedEventHandler PropertyChanged;
        private static void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The sender is null because the event is static. The name comes from the calling
            // member or the argument passed by a setter.
            PropertyChanged?.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Removes each entry whose runtime type equals viewModelType exactly, so subclasses stay.
        /// ToList copies the matches first, because removing from the list while enumerating it
        /// would throw.
        /// </summary>
        void RemoveFromStack(Type viewModelType)
        {
            foreach (var vm in MainNavigationStack.Where(vm => vm.GetType() == viewModelType).ToList())
            {
                MainNavigationStack.Remove(vm);
            }
        }
    }
}
