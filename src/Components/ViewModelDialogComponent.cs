/*
 * Binds a modal dialog page to a view model and re-renders the page whenever any property of that
 * view model changes. On start the page takes the modal view model the navigation helper holds
 * when its type matches. It hooks the change handler, initialises the view model only once and
 * signals that the view is appearing. Dispose unhooks the handler and signals disappearance.
 */
using System.ComponentModel;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MvvmCross.Navigation;

namespace MobileHealthFund.Web.Components
{
    /// <summary>
    /// Base of the pages shown as modal dialogs: bound to the view model the navigation service
    /// opened the dialog for, re-rendered on its property changes.
    /// </summary>
    public class ViewModelDialogComponent<TViewModel> : ComponentBase, IDisposable where TViewModel : BaseViewModel
    {
        [Inject] public TViewModel ViewModel { get; set; } = default!;

        [Inject] protected IMvxNavigationService NavigationService { get; set; } = default!;

        [Inject] protected NavigationHelper NavigationHelper { get; set; } = default!;

        [Inject] public AssetHelper AssetHelper { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {
            // When the current modal view model has another type, the injected instance stays in
            // use.
            if (NavigationHelper.CurrentModalViewModel is TViewModel current)
            {
                ViewModel = current;
            }

            // The handler is hooked before Initialize, so changes raised during initialisation
            // also cause a re-render.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            if (!ViewModel.IsInitialised)
            {
                await ViewModel.Initialize();
            }
            ViewModel.ViewAppearing();

            await base.OnInitializedAsync();
        }

        protected void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // InvokeAsync runs the re-render on the renderer's context, because changes can arrive
            // after awaits.
            InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Unhooking stops a closed dialog from re-rendering; unlike the page base, this method
        /// calls no ViewDestroy.
        /// </summary>
        public virtual void Dispose()
        {
            ViewModel.ViewDisappearing();
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.ViewDisappeared();
        }
    }
}
