/*
 * Implements MvvmCross navigation for a Blazor web front end by turning view model types into
 * browser routes, registering the chosen view model with NavigationHelper, and opening some view
 * models as Blazored modals instead of pages. Navigation by type resolves the view model from the
 * service provider and, for most types, calls Prepare with the parameter before it becomes current
 * and the URL changes. Users who are not signed in are sent to the start page, and a view model
 * prepared before that redirect is kept so that a later Navigate(Type) call for the same type
 * reuses it. Navigations that expect a result store a TaskCompletionSource keyed by the view model
 * instance and wait on it; Close<TResult> completes that source and calls the JavaScript "goBack"
 * function. The redirect view model, the pending results and the modal references are static, so
 * every instance of the service shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Blazored.Modal;
using Blazored.Modal.Services;

using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Logging;

using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace MobileHealthFund.Web.Services
{
    /// <summary>
    /// Serves IMvxNavigationService on the web by driving NavigationManager and the Blazored modal
    /// service.
    /// </summary>
    public class NavigationService : IMvxNavigationService, IDisposable
    {
        /// <summary>
        /// Holds a view model that was prepared with its parameter just before a sign-in redirect;
        /// Navigate(Type) reuses it when asked for exactly the same runtime type, so the parameter
        /// is not lost.
        /// </summary>
        private static object redirectViewModel = null;

        // Keeps a dictionary of taskCompletionSources with a mvx viewModel to ensure navigation to
        // a controller navigates back to where it was navigated from.
        private static IDictionary<IMvxViewModel, object> _taskCompletionDictionary = new Dictionary<IMvxViewModel, object>();
        /// <summary>
        /// Maps each view model shown as a modal to its modal reference, so Close can dismiss the
        /// modal rather than leave the page.
        /// </summary>
        private static IDictionary<IMvxViewModel, IModalReference> _modalReferenceDictionary = new Dictionary<IMvxViewModel, IModalReference>();

        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Read from UserDialogs on every access, so whatever modal service that class holds at
        /// call time is the one used.
        /// </summary>
        private IModalService ModalService => UserDialogs.ModalService;

        private readonly Blazored.Modal.ModalOptions _modalOptions = new Blazored.Modal.ModalOptions
        {
            DisableBackgroundCancel = true,
            ActivateFocusTrap = true,
            HideHeader = true,
            HideCloseButton = true,
        };

        private readonly NavigationManager _navigationManager;
        private readonly IJSRuntime _jsRuntime;
        private IAuthenticationHelper _authenticationHelper;

        /// <summary>
        /// Prefix that every routable view model's full name must start with; it is both the guard
        /// used before routing and the part GetUrlFromViewModelType cuts off.
        /// </summary>
        private const string ViewModelNamespace = "Fusion.MobileHealthFund.Core.ViewModels";

        /// <summary>
        /// The service provider is kept so that each navigation resolves its view model at call
        /// time.
        /// </summary>
        public NavigationService(
            IServiceProvider serviceProvider,
            NavigationManager navigationManager,
            IModalService modalService,
            IJSRuntime jsRuntime,
            IAuthenticationHelper authenticationHelper)
        {
            _serviceProvider = serviceProvider;
            _navigationManager = navigationManager;
            _jsRuntime = jsRuntime;
            _authenticationHelper = authenticationHelper;
        }

        /// <summary>
        /// Set by the explicit Dispose once the virtual Dispose(bool) has run, so later Dispose
        /// calls do nothing.
        /// </summary>
        protected bool IsDisposed { get; private set; }

        public event BeforeNavigateEventHandler BeforeNavigate;
        public event AfterNavigateEventHandler AfterNavigate;
        public event BeforeCloseEventHandler BeforeClose;
        public event AfterCloseEventHandler AfterClose;
        public event BeforeChangePresentationEventHandler BeforeChangePresentation;
        public event AfterChangePresentationEventHandler AfterChangePresentation;

        public Task<bool> CanNavigate(string path)
        {
            throw new NotImplementedException();
        }

        public Task<bool> CanNavigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            throw new NotImplementedException();
        }

        public Task<bool> CanNavigate(Type viewModelType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Callback the host sets to drop a view model type from its own stack; while it is null,
        /// close hints remove nothing.
        /// </summary>
        public Action<Type> RemoveFromStackFunc { get; set; }

        // This method is called ChangePresentation because it takes a presentation hint
        // such as close, which allows the ui to close a viewmodel at the right time.
        public Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default)
        {
            // See if we've been sent a close viewModel hint
            if (hint is CloseViewModelsPresentationHint closeHint && closeHint.ViewModelTypes is not null)
            {
                // Remove each viewModelType that was requested
                foreach (var viewModelType in closeHint.ViewModelTypes)
                {
                    // If the calling class has set the RemoveFromStackFunc, use that to remove the viewModel
                    if (this.RemoveFromStackFunc is not null)
                    {
                        // Called once for each type in the hint, in the order the hint lists them.
                        this.RemoveFromStackFunc(viewModelType);
                    }
                }
            }

            // Returns true whether or not the hint was a close hint and whether or not any removal
            // callback ran.
            return Task.FromResult(true);
        }

        /// <summary>
        /// A view model with a registered modal is closed by closing that modal; any other view
        /// model is closed by calling the page's "goBack" script. The result is always true.
        /// </summary>
        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for a view
            // model that was never shown as a modal.
            var modal = _modalReferenceDictionary.ContainsKey(viewModel) ? _modalReferenceDictionary[viewModel] : null;
            if (modal is not null)
            {
                modal.Close();
            }
            else
            {
                await _jsRuntime.InvokeVoidAsync("goBack");
            }
            return true;

        }

        /// <summary>
        /// Completes a result navigation: it closes the modal if one is registered, then hands the
        /// result to the waiting Navigate call and calls "goBack". It returns false when no source
        /// of exactly TaskCompletionSource&lt;TResult&gt; was stored for this view model, for
        /// example when the result type differs.
        /// </summary>
        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            if (_modalReferenceDictionary.ContainsKey(viewModel))
            {
                var modal = _modalReferenceDictionary[viewModel];
                if (modal is not null)
                {
                    modal.Close();
                }
            }
            if (_taskCompletionDictionary.ContainsKey(viewModel) && _taskCompletionDictionary[viewModel] is TaskCompletionSource<TResult> taskCompletionSource)
            {
                // SetResult resumes the Navigate call that is awaiting this source. The entry
                // stays in the dictionary, so a second close of the same instance would call
                // SetResult on a completed source, which throws InvalidOperationException.
                taskCompletionSource.SetResult(result);
                await _jsRuntime.InvokeVoidAsync("goBack");
                return true;
            }
            return false;
        }

        public void LoadRoutes(IEnumerable<Assembly> assemblies)
        {
            throw new NotImplementedException();
        }

        public Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task<TResult> Navigate<TResult>(IMvxViewModelResult<TResult> viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Routes by type without a parameter: the sign-in view model is replaced by the start
        /// page, callers who are not signed in are redirected to sign-in, and the remaining types
        /// either get fixed routes or a route derived from the type name.
        /// </summary>
        public Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            BaseViewModel vm;
            // Comparing runtime types exactly means a subclass of the stored view model's type
            // does not match it.
            if (redirectViewModel is not null && redirectViewModel.GetType() == viewModelType)
            {
                vm = redirectViewModel as BaseViewModel;
            }
            else
            {
                // GetRequiredService throws when the type is not registered.
                vm = _serviceProvider.GetRequiredService(viewModelType) as BaseViewModel;
            }

            // This is checked before the authentication test, so asking for sign-in while signed
            // out goes straight to the start page and never loops back into the redirect below.
            if (vm is SignInViewModel)
            {
                vm = _serviceProvider.GetRequiredService<StartViewModel>() as BaseViewModel;
                NavigationHelper.SetCurrentViewModel(vm);
                _navigationManager.NavigateTo("");
                return Task.FromResult(true);
            }
            else if (!_authenticationHelper.IsAuthenticated && (!Attribute.IsDefined(viewModelType, typeof(AllowAnonymousAccessAttribute)) || Attribute.IsDefined(viewModelType, typeof(WebRequiresAuthenticatedAccessAttribute))))
            {
                var navParams = new ViewModelNavigationParameters();
                navParams.ViewModelType = viewModelType;
                // Goes through the generic overload to the Type overload, where the
                // SignInViewModel branch prepares the start view model with these parameters, so
                // it knows which type was asked for.
                return Navigate<SignInViewModel, ViewModelNavigationParameters>(navParams);
            }

            // Menu view models are neither routed nor made current here; the call still returns
            // true.
            if (vm is MenuViewModel || vm is MenuSubViewModel)
            {
            }
            else if (vm is DashboardViewModel dashboardViewModel)
            {
                // The dashboard is only registered with NavigationHelper; the URL does not change.
                NavigationHelper.SetDashboardViewModel(dashboardViewModel);
            }
            else if (vm is RootViewModel rootViewModel)
            {
                NavigationHelper.SetRootViewModel(rootViewModel);
                _navigationManager.NavigateTo("home");
            }
            else if (vm is ClaimsViewModel)
            {
                // A request for claims shows the search view model, not the one that was resolved.
                NavigationHelper.SetCurrentViewModel(_serviceProvider.GetRequiredService<ClaimSearchViewModel>());
                _navigationManager.NavigateTo("claims");
            }
            else if (vm is ClaimSearchViewModel)
            {
                NavigationHelper.SetCurrentViewModel(vm);
                _navigationManager.NavigateTo("claims");
            }
            else if (vm is InboxViewModel)
            {
                NavigationHelper.SetCurrentViewModel(_serviceProvider.GetRequiredService<InboxSearchViewModel>());
                _navigationManager.NavigateTo("inbox");
            }
            else if (vm is InboxSearchViewModel)
            {
                NavigationHelper.SetCurrentViewModel(vm);
                _navigationManager.NavigateTo("inbox");
            }
            else
            {
                // A type outside the core view model namespace is refused with false before any
                // state changes.
                if (!vm.GetType().FullName.StartsWith(ViewModelNamespace)) return Task.FromResult(false);

                var url = GetUrlFromViewModelType(vm.GetType());
                NavigationHelper.SetCurrentViewModel(vm);
                _navigationManager.NavigateTo(url);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Routes by type with a parameter: sign-in becomes the prepared start page, cover info
        /// opens as a modal, protected types are prepared and kept for after sign-in, and any other
        /// type is prepared and routed.
        /// </summary>
        public async Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            // An already completed task, so the method goes on synchronously until the sign-in
            // await below.
            await Task.CompletedTask;

            if (viewModelType == typeof(SignInViewModel))
            {
                // Prepare is called on this cast, so TParameter has to be the parameter type the
                // start view model takes; otherwise the cast gives null.
                var viewmodel = _serviceProvider.GetRequiredService<StartViewModel>() as BaseViewModel<TParameter>;
                viewmodel.Prepare(param);
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo("");
                return true;
            }
            else if(viewModelType == typeof(CoverInfoViewModel))
            {
                var viewmodel = _serviceProvider.GetRequiredService<CoverInfoViewModel>();
                // A parameter that is not TextContent reaches Prepare as null.
                viewmodel.Prepare(param as TextContent);
                NavigationHelper.SetCurrentModalViewModel(viewmodel);
                // The modal shows the view model's Title in its header and uses a custom position
                // class rather than the shared _modalOptions.
                var modalRef = ModalService.Show<Pages.Membership.CoverInfoPage>(viewmodel.Title, new Blazored.Modal.ModalOptions { PositionCustomClass = "modal-dialog-position" });
                // Registered so that Close finds this modal and closes it instead of going back.
                _modalReferenceDictionary[viewmodel] = modalRef;
                return true;
            }
            else
            {
                var viewmodel = _serviceProvider.GetRequiredService(viewModelType) as IMvxViewModel<TParameter>;

                if (!_authenticationHelper.IsAuthenticated && (!Attribute.IsDefined(viewModelType, typeof(AllowAnonymousAccessAttribute)) || Attribute.IsDefined(viewModelType, typeof(WebRequiresAuthenticatedAccessAttribute))))
                {
                    #region redirect

                    // Preparing before storing means the kept instance already holds its parameter
                    // when Navigate(Type) reuses it after sign-in.
                    viewmodel.Prepare(param);

                    var navParams = new ViewModelNavigationParameters();
                    navParams.ViewModelType = viewModelType;
                    // Static, so the next Navigate(Type) for this type on any instance of the
                    // service picks it up.
                    NavigationService.redirectViewModel = viewmodel;
                    await Navigate<SignInViewModel, ViewModelNavigationParameters>(navParams);
                    return true;

                    #endregion redirect
                }
                else
                {
                    // Checked on the resolved instance; a resolved service that does not implement
                    // IMvxViewModel<TParameter> is null here.
                    if (!viewmodel.GetType().FullName.StartsWith(ViewModelNamespace)) return false;

                    var url = GetUrlFromViewModelType(viewmodel.GetType());
                    // prepare before set as current
                    viewmodel.Prepare(param);

                    // Menu view models are prepared but neither made current nor routed.
                    if (!(viewmodel is MenuSubViewModel) && !(viewmodel is MenuViewModel))
                    {
                        NavigationHelper.SetCurrentViewModel(viewmodel as BaseViewModel);
                        _navigationManager.NavigateTo(url);
                    }
                    return true;
                }
            }
        }

        public Task<TResult> Navigate<TResult>(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Navigates by type and waits for a result. The source is stored under the new view model
        /// before the URL changes, so a Close&lt;TResult&gt; from the new page can find it; the
        /// returned task finishes only when that Close runs.
        /// </summary>
        public async Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var taskCompletionSource = new TaskCompletionSource<TResult>();

            var viewmodel = _serviceProvider.GetRequiredService(viewModelType) as BaseViewModel<TParameter>;

            // The indexer replaces any earlier source for the same instance, so an earlier caller
            // waiting on that instance would no longer be completed by Close.
            _taskCompletionDictionary[viewmodel] = taskCompletionSource;

            var url = GetUrlFromViewModelType(viewmodel.GetType());

            // prepare before set as current
            viewmodel.Prepare(param);

            NavigationHelper.SetCurrentViewModel(viewmodel);
            _navigationManager.NavigateTo(url);

            // Wait until something completes this taskCompletionSource. It should be set when a call to close is made from the ui
            return await taskCompletionSource.Task;
        }

        public Task<bool> Navigate(string path, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> Navigate<TParameter>(string path, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task<TResult> Navigate<TResult>(string path, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task<TResult> Navigate<TParameter, TResult>(string path, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Routes by generic type with no parameter: terms and cover info open as modals,
        /// switch-cover confirmation is only recorded as the current modal view model, and the rest
        /// follow the same fixed routes as Navigate(Type), with menus handed to NavigationHelper
        /// asynchronously.
        /// </summary>
        public async Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel
        {
            var viewmodel = _serviceProvider.GetRequiredService<TViewModel>() as BaseViewModel;

            if (!viewmodel.GetType().FullName.StartsWith(ViewModelNamespace)) return false;

            // The URL is derived only after the modal branches have returned, and only the final
            // else branch uses it.
            string url = null;
            if (viewmodel is TermsAndConditionsViewModel)
            {
                NavigationHelper.SetCurrentModalViewModel(viewmodel);
                var modalRef = ModalService.Show<Pages.TermsAndConditions.TermsAndConditionsPage>(((TermsAndConditionsViewModel)viewmodel).Title, new Blazored.Modal.ModalOptions { PositionCustomClass = "modal-dialog-position" });
                _modalReferenceDictionary[viewmodel] = modalRef;
                return true;
            }

            if (viewmodel is Fusion.MobileHealthFund.Core.ViewModels.Membership.CoverInfoViewModel)
            {
                NavigationHelper.SetCurrentModalViewModel(viewmodel);
                var modalRef = ModalService.Show<Pages.Membership.CoverInfoPage>(((CoverInfoViewModel)viewmodel).Title, new Blazored.Modal.ModalOptions { PositionCustomClass = "modal-dialog-position" });
                _modalReferenceDictionary[viewmodel] = modalRef;
                return true;

            }
            else if (viewmodel is ConfirmSwitchCoverViewModel)
            {
                // Nothing is opened here; the view model is only recorded with NavigationHelper as
                // the current modal view model.
                NavigationHelper.SetCurrentModalViewModel(viewmodel);
                return true;
            }

            url = GetUrlFromViewModelType(viewmodel.GetType());

            if (viewmodel is SignInViewModel)
            {
                // Sign-in is swapped for the start view model, which is shown at the root path.
                viewmodel = _serviceProvider.GetRequiredService<StartViewModel>() as BaseViewModel;
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo("");
            }
            else if (viewmodel is StartViewModel)
            {
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo("");
            }
            else if (viewmodel is RootViewModel rootViewModel)
            {
                NavigationHelper.SetRootViewModel(rootViewModel);
                _navigationManager.NavigateTo("home");
            }
            else if (viewmodel is ClaimsViewModel)
            {
                NavigationHelper.SetCurrentViewModel(_serviceProvider.GetRequiredService<ClaimSearchViewModel>());
                _navigationManager.NavigateTo("claims");
            }
            else if (viewmodel is ClaimSearchViewModel)
            {
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo("claims");
            }
            else if (viewmodel is InboxViewModel)
            {
                NavigationHelper.SetCurrentViewModel(_serviceProvider.GetRequiredService<InboxSearchViewModel>());
                _navigationManager.NavigateTo("inbox");
            }
            else if (viewmodel is InboxSearchViewModel)
            {
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo("inbox");
            }
            else if (viewmodel is DashboardViewModel dashboardViewModel)
            {
                NavigationHelper.SetDashboardViewModel(dashboardViewModel);
            }
            else if (viewmodel is MenuViewModel menuViewModel)
            {
                // Awaited because the helper's menu setup is asynchronous; the URL stays the same.
                await NavigationHelper.SetMenuViewModel(menuViewModel);
            }
            else
            {
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo(url);
            }
            // Completes at once and does not yield control.
            await Task.CompletedTask;
            return true;
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            // Forwards to the Type overload, so the sign-in redirect and the cover-info modal
            // handling apply to generic callers as well.
            return Navigate<TParameter>(typeof(TViewModel), param, presentationBundle, cancellationToken);
        }

        public Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModelResult<TResult>
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Generic result navigation: stores a completion source under the resolved view model,
        /// prepares and shows it, then waits until Close&lt;TResult&gt; supplies the result.
        /// </summary>
        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var taskCompletionSource = new TaskCompletionSource<TResult>();

            var viewmodel = _serviceProvider.GetRequiredService<TViewModel>() as BaseViewModel<TParameter, TResult>;

            _taskCompletionDictionary[viewmodel] = taskCompletionSource;

            string url = null;
            // Sign-in is shown itself at the root path here, not swapped for the start view model
            // as in the other overloads.
            if (viewmodel is SignInViewModel)
            {
                viewmodel.Prepare(param);
                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo("");
            }
            else
            {
                url = GetUrlFromViewModelType(viewmodel.GetType());

                // prepare before set as current
                viewmodel.Prepare(param);

                NavigationHelper.SetCurrentViewModel(viewmodel);
                _navigationManager.NavigateTo(url);
            }

            // Wait until something completes this taskCompletionSource. It should be set when a call to close is made from the ui
            return await taskCompletionSource.Task;
        }

        /// <summary>
        /// Builds a route from the type name. Example:
        /// Fusion.MobileHealthFund.Core.ViewModels.Inbox.InboxDetailViewModel becomes
        /// ".inbox.inboxdetail", then the segments inbox and inboxdetail, then inbox and detail,
        /// then "inbox/detail". Every "viewmodel" in the name is removed, including any inside
        /// folder names.
        /// </summary>
        private string GetUrlFromViewModelType(Type type)
        {
            // Remove the Core namespace for all viewModels
            var strings = type.FullName.Substring(ViewModelNamespace.Length).ToLowerInvariant().Replace("viewmodel", string.Empty).Split('.').Distinct().Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
            // Only the second segment is checked against the first; deeper segments keep any
            // repeated prefix.
            if (strings.Count() > 1
                && strings[1].StartsWith(strings[0]))
            {
                // Remove the start of a view model, so if we have givetoday, we just get today
                strings[1] = strings[1].Substring(strings[0].Length);
            }
            // Joined without a leading slash, so NavigationManager resolves the route relative to
            // the app's base URI.
            var url = string.Join('/', strings.Where(s => !string.IsNullOrWhiteSpace(s)));

            return url;
        }

        /// <summary>
        /// Explicit interface implementation: the IsDisposed check makes repeated calls no-ops, and
        /// the flag is set only after Dispose(true) returns.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (!this.IsDisposed)
            {
                this.Dispose(true);
                this.IsDisposed = true;
            }
        }

        /// <summary>
        /// Empty in this class; subclasses override it to release their own resources when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
