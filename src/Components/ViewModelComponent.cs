using System.ComponentModel;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Helpers;
using MvvmCross.Navigation;

namespace MobileHealthFund.Web.Components
{
    /// <summary>
    /// Base of the pages: binds the page to its view model, re-renders on every property change and
    /// runs the view model's life cycle with the page's. The view model is the one navigation made
    /// for this page; opened any other way the page gets a new one. A page that needs sign-in sends
    /// a signed-out member to sign in first, and on to this page after.
    /// </summary>
    public class ViewModelComponent<TViewModel> : ComponentBase, IDisposable where TViewModel : BaseViewModel
    {
        [Inject] public TViewModel ViewModel { get; set; } = default!;

        [Inject] protected IMvxNavigationService NavigationService { get; set; } = default!;

        [Inject] protected NavigationHelper NavigationHelper { get; set; } = default!;

        [Inject] protected NavigationManager NavigationManager { get; set; } = default!;

        [Inject] protected IAuthenticationHelper AuthenticationHelper { get; set; } = default!;

        [Inject] public AssetHelper AssetHelper { get; set; } = default!;

        [Inject] protected IJSRuntime JS { get; set; } = default!;

        private readonly CancellationTokenSource _abort = new();

        /// <summary>Cancelled when the page goes away, for work the page starts that should stop with it.</summary>
        protected CancellationToken Abort => _abort.Token;

        /// <summary>False while a signed-out member is on the way to sign in; nothing renders then.</summary>
        protected bool IsViewModelReady { get; private set; }

        protected override async Task OnInitializedAsync()
        {
            if (NavigationHelper.CurrentViewModel is TViewModel current)
            {
                ViewModel = current;
            }
            else if (NavigationHelper.MainNavigationStack.LastOrDefault(vm => vm is TViewModel) is TViewModel earlier)
            {
                // Back in the browser's history: the page gets the view model it had.
                ViewModel = earlier;
            }

            if (RequiresSignIn && !AuthenticationHelper.IsAuthenticated)
            {
                await NavigationService.Navigate<SignInViewModel, ViewModelNavigationParameters>(new ViewModelNavigationParameters
                {
                    ViewModelType = typeof(TViewModel),
                    Parameters = QueryParameters(),
                });
                return;
            }

            IsViewModelReady = true;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            if (!ViewModel.IsInitialised)
            {
                await ViewModel.Initialize();
            }
            ViewModel.ViewAppearing();

            await base.OnInitializedAsync();
        }

        protected override bool ShouldRender() => IsViewModelReady && base.ShouldRender();

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender && IsViewModelReady)
            {
                ViewModel.ViewAppeared();
            }
            base.OnAfterRender(firstRender);
        }

        protected void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            InvokeAsync(StateHasChanged);
        }

        /// <summary>Goes back one page in the browser's history.</summary>
        protected async Task WebHistoryBack()
        {
            await JS.InvokeVoidAsync("goBack");
        }

        private static bool RequiresSignIn =>
            !Attribute.IsDefined(typeof(TViewModel), typeof(AllowAnonymousAccessAttribute))
            || Attribute.IsDefined(typeof(TViewModel), typeof(WebRequiresAuthenticatedAccessAttribute));

        /// <summary>The page's query values, keys in lower case as the deep link helper reads them.</summary>
        private IDictionary<string, string> QueryParameters()
        {
            var query = new Uri(NavigationManager.Uri).Query.TrimStart('?');
            return query.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .GroupBy(pair => Uri.UnescapeDataString(pair[0]).ToLowerInvariant())
                .ToDictionary(group => group.Key, group => group.Last().Length > 1 ? Uri.UnescapeDataString(group.Last()[1]) : string.Empty);
        }

        public virtual void Dispose()
        {
            _abort.Cancel();
            if (!IsViewModelReady)
            {
                return;
            }
            ViewModel.ViewDisappearing();
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.ViewDisappeared();
            ViewModel.ViewDestroy(true);
        }
    }
}
