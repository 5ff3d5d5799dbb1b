using System.Net;
using System.Text.Json;
using Acr.UserDialogs;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Refit;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// Base of every view model: the shared services, the texts a page shows around its content
    /// (title, errors, busy state, buttons, steps) with change notification, and the view life cycle.
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        private string _title;
        private string _subtitle;
        private string _errorText;
        private string _successText;
        private string _alertText;
        private bool _isBusy;
        private string _isBusyTitle;
        private string _isBusyDescription;
        private string _backButtonText;
        private string _nextButtonText = Resources.Next;
        private string[] _steps = Array.Empty<string>();
        private int _currentStep;
        private bool _isMembershipSuspended;
        private bool _isInitialised;
        private bool _hasDisappeared;

        protected BaseViewModel(IBvmConstructor bvmConstructor)
        {
            NavigationService = bvmConstructor.NavigationService;
            DataService = bvmConstructor.DataService;
            UserSettings = bvmConstructor.UserSettings;
            GlobalSettings = bvmConstructor.GlobalSettings;
            AnalyticsService = bvmConstructor.AnalyticsService;
            UserDialogs = bvmConstructor.UserDialogs;
            AuthenticationHelper = bvmConstructor.AuthenticationHelper;
        }

        public IMvxNavigationService NavigationService { get; }
        public IDataService DataService { get; }
        public IUserSettings UserSettings { get; }
        public IGlobalSettings GlobalSettings { get; }
        public IAnalyticsService AnalyticsService { get; }
        public IUserDialogs UserDialogs { get; }
        public IAuthenticationHelper AuthenticationHelper { get; }

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Subtitle { get => _subtitle; set => SetProperty(ref _subtitle, value); }
        public string ErrorText { get => _errorText; set => SetProperty(ref _errorText, value); }
        public string SuccessText { get => _successText; set => SetProperty(ref _successText, value); }

        /// <summary>A failure the page shows with a retry button that runs RetryFunction.</summary>
        public string AlertText { get => _alertText; set => SetProperty(ref _alertText, value); }
        public Func<Task> RetryFunction { get; set; }

        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public string IsBusyTitle { get => _isBusyTitle; set => SetProperty(ref _isBusyTitle, value); }
        public string IsBusyDescription { get => _isBusyDescription; set => SetProperty(ref _isBusyDescription, value); }

        public string BackButtonText { get => _backButtonText; set => SetProperty(ref _backButtonText, value); }
        public string NextButtonText { get => _nextButtonText; set => SetProperty(ref _nextButtonText, value); }

        /// <summary>The names of a flow's steps, and the one (from 1) this page is.</summary>
        public string[] Steps { get => _steps; set => SetProperty(ref _steps, value); }
        public int CurrentStep { get => _currentStep; set => SetProperty(ref _currentStep, value); }

        public bool IsMembershipSuspended { get => _isMembershipSuspended; set => SetProperty(ref _isMembershipSuspended, value); }

        /// <summary>Set as Initialize starts, so a second caller sees it is under way.</summary>
        public bool IsInitialised { get => _isInitialised; protected set => SetProperty(ref _isInitialised, value); }

        /// <summary>Opens the fund's contact details.</summary>
        public IMvxAsyncCommand ContactCommand => new MvxAsyncCommand(() => NavigationService.Navigate<ContactUsViewModel>());

        /// <summary>The contact details for a signed-in member, who gets the web contact page.</summary>
        public IMvxAsyncCommand ContactUsOnPortalCommand => new MvxAsyncCommand(() => NavigationService.Navigate<ContactUsWebViewModel>());

        /// <summary>Shows the terms and conditions dialog.</summary>
        public IMvxAsyncCommand OpenTermsCommand => new MvxAsyncCommand(() => NavigationService.Navigate<TermsAndConditionsViewModel>());

        /// <summary>Starts a premium payment; a link may hand it the amount to pay.</summary>
        public IMvxAsyncCommand OpenPaymentCommand => new MvxAsyncCommand(() => NavigationService.Navigate<PaymentIntroViewModel>());

        /// <summary>Starts a rebate declaration.</summary>
        public IMvxAsyncCommand OpenRebateCommand => new MvxAsyncCommand(() => NavigationService.Navigate<RebateDeclarationIntroViewModel>());

        public override Task Initialize()
        {
            IsInitialised = true;
            return base.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            AnalyticsService.SetCurrentScreen(GetType().Name.Replace("ViewModel", string.Empty), GetType().Name);
            if (_hasDisappeared)
            {
                _hasDisappeared = false;
                OnReappearing();
            }
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            _hasDisappeared = true;
        }

        /// <summary>
        /// The page appears again with this view model after it went away, e.g. back from an update
        /// page; a page that shows stored details reads them again here.
        /// </summary>
        protected virtual void OnReappearing()
        {
        }

        /// <summary>
        /// Runs an action with the page busy, clearing the error first. A failure shows as ErrorText,
        /// or as AlertText for pages that show it as an alert, and gives false.
        /// </summary>
        protected async Task<bool> RunBusy(Func<Task> action, bool asAlert = false)
        {
            ShowError(null, asAlert);
            IsBusy = true;
            try
            {
                await action();
                return true;
            }
            catch (Exception exception)
            {
                ShowError(GetErrorText(exception), asAlert);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void ShowError(string text, bool asAlert)
        {
            if (asAlert)
            {
                AlertText = text;
            }
            else
            {
                ErrorText = text;
            }
        }

        /// <summary>
        /// The text to show for a failed call: the member API's own message where it sent one.
        /// </summary>
        public static string GetErrorText(Exception exception)
        {
            if (exception is ApiException apiException)
            {
                if (!string.IsNullOrWhiteSpace(apiException.Content))
                {
                    try
                    {
                        using var document = JsonDocument.Parse(apiException.Content);
                        if (document.RootElement.ValueKind == JsonValueKind.Object
                            && document.RootElement.TryGetProperty("message", out var message)
                            && message.ValueKind == JsonValueKind.String)
                        {
                            return message.GetString();
                        }
                    }
                    catch (JsonException)
                    {
                    }
                }
                return apiException.StatusCode == HttpStatusCode.Unauthorized ? Resources.SessionExpired : Resources.GenericErrorMessage;
            }
            if (exception is HttpRequestException or TaskCanceledException)
            {
                return Resources.NoConnectionMessage;
            }
            return Resources.GenericErrorMessage;
        }
    }

    /// <summary>A view model that is handed a value when navigated to.</summary>
    public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter>
    {
        protected BaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public virtual void Prepare(TParameter parameter)
        {
        }
    }

    /// <summary>A view model that is handed a value and hands a result back when it closes.</summary>
    public abstract class BaseViewModel<TParameter, TResult> : BaseViewModel<TParameter>, IMvxViewModel<TParameter, TResult>
    {
        protected BaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
