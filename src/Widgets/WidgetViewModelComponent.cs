/*
 * Base component for widgets bound to a BaseWidgetViewModel, which re-renders whenever the view
 * model raises PropertyChanged. The subscribed instance is kept in _subscribedViewModel. This lets
 * a parameter change move the subscription to a new instance, and lets Dispose remove it. A view
 * model that is not yet initialised has Initialize awaited once it is subscribed. Rendering is
 * suppressed while ViewModel is null.
 */
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using Microsoft.AspNetCore.Components;
using System.ComponentModel;

namespace MobileHealthFund.Web.Widgets
{
    public class WidgetViewModelComponent<TViewModel> : ComponentBase, IDisposable where TViewModel : BaseWidgetViewModel
    {
        public WidgetViewModelComponent()
        {
        }

        [Parameter]
        public TViewModel ViewModel { get; set; } = default!;

        private TViewModel? _subscribedViewModel;

        protected override async Task OnInitializedAsync()
        {
            if (ViewModel is not null)
            {
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                _subscribedViewModel = ViewModel;

                // When the view model is already initialised, only a render is requested and
                // Initialize is not awaited again.
                if (!ViewModel.IsInitialised)
                    await ViewModel.Initialize();
                else
                    StateHasChanged();
            }

            await base.OnInitializedAsync();
        }

        protected override async Task OnParametersSetAsync()
        {
            // OnInitializedAsync runs first and has already stored the instance, so the first
            // parameter pass finds the two equal and does not subscribe twice. A later null
            // ViewModel only unsubscribes and clears the stored reference.
            if (!ReferenceEquals(ViewModel, _subscribedViewModel))
            {
                if (_subscribedViewModel is not null)
                    _subscribedViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                _subscribedViewModel = ViewModel;
                if (ViewModel is not null)
                {
                    ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                    if (!ViewModel.IsInitialised)
                        await ViewModel.Initialize();
                }
            }

            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Every property change, whatever its name, triggers a full re-render of the component.
        /// </summary>
        protected void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            StateHasChanged();
        }

        protected override bool ShouldRender()
        {
            // Returning false while ViewModel is null skips rendering, because derived render code
            // reads ViewModel members directly.
            if (ViewModel is null)
                return false;

            return base.ShouldRender();
        }

        void IDisposable.Dispose()
        {
            // Detaches the handler from the last subscribed instance, so the view model no longer
            // holds a reference to this component after it is removed.
            if (_subscribedViewModel is not null)
                _subscribedViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
