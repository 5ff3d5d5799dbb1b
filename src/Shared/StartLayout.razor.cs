/*
 * Wraps the routed page Body in nested page, main and content divs, and on initialization copies
 * its cascaded modal service into the static UserDialogs.ModalService property.
 */
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Services;

namespace MobileHealthFund.Web.Shared
{
    public class StartLayout : LayoutComponentBase
    {
        [CascadingParameter]
        public IModalService ModalService { get; set; } = default!;

        [SupplyParameterFromQuery]
        public string? Code { get; set; }

        [Inject]
        public IUserSettings UserSettings { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "main");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "content");
            builder.AddContent(6, Body);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Cascading parameters are assigned before this runs, so ModalService is filled in by
            // now. Each new instance of this layout overwrites the shared static value.
            UserDialogs.ModalService = ModalService;

            await base.OnInitializedAsync();
        }

        private void OnClickCookie()
        {
            // Setting the consent flag does not re-render the component by itself, so
            // StateHasChanged is called after it to refresh the markup.
            UserSettings.HasCookieConsent = true;
            StateHasChanged();
        }
    }
}
