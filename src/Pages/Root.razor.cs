/*
 * Hosts the dashboard on the home route. It renders the Dashboard component only when the
 * navigation helper holds a dashboard view model whose IsInitialised is true, and renders nothing
 * otherwise. Initialization runs the root view model's setup and appearing hook, then subscribes
 * to the helper and to the current dashboard's property changes. Any such change, including the
 * dashboard finishing initialization, triggers a re-render. Dispose removes the helper
 * subscription and the one on whichever dashboard is current at that time.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MvvmCross.ViewModels;
using Refit;
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages
{
    [Layout(typeof(MenuLayout))]
    [Route("/home")]
    public class Root : ComponentBase, IDisposable
    {
        [Inject]
        public RootViewModel ViewModel { get; set; }

        [Inject]
        public NewsViewModel NewsViewModel { get; set; }

        [Inject]
        public NavigationHelper NavigationHelper { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Show the dashboard once it is ready.
            if (NavigationHelper.DashboardViewModel != null && NavigationHelper.DashboardViewModel.IsInitialised)
            {
                builder.OpenComponent<Dashboard>(0);
                builder.AddAttribute(1, "DashboardViewModel", NavigationHelper.DashboardViewModel);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// The dashboard is initialized here if needed. The render that shows it comes either from
        /// its PropertyChanged handler or from the forced refresh when it was already ready.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await ViewModel.Initialize();
            ViewModel.ViewAppearing();

            NavigationHelper.PropertyChanged += NavigationHelper_PropertyChanged;

            await base.OnInitializedAsync();

            // Listen for dashboard property changes.
            if (NavigationHelper.DashboardViewModel != null)
            {
                NavigationHelper.DashboardViewModel.PropertyChanged += DashboardViewModel_PropertyChanged;

                if (NavigationHelper.DashboardViewModel.IsInitialised == false)
                {
                    await NavigationHelper.DashboardViewModel.Initialize();
                }
                else
                {
                    // Force refresh.
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Reacts only to the dashboard or menu view model being replaced: it re-renders, then
        /// hooks the new dashboard and initializes it if needed, so its later changes also refresh
        /// the page.
        /// </summary>
        private void NavigationHelper_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == nameof(NavigationHelper.DashboardViewModel) ||
                eventArgs.PropertyName == nameof(NavigationHelper.MenuViewModel))
            {
                // Change dashboard.
                StateHasChanged();

                // Listen for dashboard property changes.
                if (NavigationHelper.DashboardViewModel != null)
                {
                    NavigationHelper.DashboardViewModel.PropertyChanged += DashboardViewModel_PropertyChanged;

                    if (NavigationHelper.DashboardViewModel.IsInitialised == false)
                    {
                        NavigationHelper.DashboardViewModel.Initialize();
                    }
                    else
                    {
                        // Force refresh.
                        StateHasChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Starts true, so SidebarCssClass first yields "sidebar menu-collapsed"; each
        /// ToggleSidebar call flips between that and "sidebar".
        /// </summary>
        private bool collapseSidebar = true;

        private string SidebarCssClass
        {
            get
            {
                if (collapseSidebar)
                    return "sidebar menu-collapsed";

                return "sidebar";
            }
        }

        private void ToggleSidebar()
        {
            collapseSidebar = !collapseSidebar;
        }

        private void DashboardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Force refresh.
            StateHasChanged();
        }

        /// <summary>
        /// ViewAppeared is called once, after the first render, pairing with the ViewAppearing call
        /// made during initialization.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ViewModel.ViewAppeared();
            }

            return base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Detaches from the helper and from the dashboard that is current at disposal, so neither
        /// calls StateHasChanged on this component afterwards.
        /// </summary>
        public void Dispose()
        {
            NavigationHelper.PropertyChanged -= NavigationHelper_PropertyChanged;

            if (NavigationHelper.DashboardViewModel != null)
            {
                NavigationHelper.DashboardViewModel.PropertyChanged -= DashboardViewModel_PropertyChanged;
            }
        }
    }
}
