// Stand-in for Blazored.Modal's host component: cascades the modal service to its content and
// renders each open dialog over it.
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazored.Modal
{
    public class CascadingBlazoredModal : ComponentBase, IDisposable
    {
        [Inject] private IModalService ModalService { get; set; }

        [Parameter] public RenderFragment ChildContent { get; set; }

        private ModalService Service => (ModalService)ModalService;

        protected override void OnInitialized()
        {
            Service.Changed += OnChanged;
        }

        private void OnChanged() => InvokeAsync(StateHasChanged);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<IModalService>>(0);
            builder.AddAttribute(1, "Value", ModalService);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", ChildContent);
            builder.CloseComponent();

            foreach (var reference in Service.OpenModals)
            {
                builder.OpenRegion(4);
                BuildModal(builder, reference);
                builder.CloseRegion();
            }
        }

        /// <summary>
        /// ModalOptions.ActivateFocusTrap is never read here, so keyboard focus is not held inside
        /// the dialog, unlike Blazored.Modal, which traps focus unless that option turns it off.
        /// </summary>
        private static void BuildModal(RenderTreeBuilder builder, ModalReference reference)
        {
            var options = reference.Options;
            builder.OpenElement(0, "div");
            builder.SetKey(reference);
            builder.AddAttribute(1, "class", "blazored-modal-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "blazored-modal-overlay");
            if (options.DisableBackgroundCancel != true)
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(reference, () => reference.Close(ModalResult.Cancel())));
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", ("blazored-modal " + options.PositionCustomClass).Trim());
            builder.AddAttribute(7, "role", "dialog");
            if (options.HideHeader != true)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "blazored-modal-header");
                builder.OpenElement(10, "h3");
                builder.AddContent(11, reference.Title);
                builder.CloseElement();
                if (options.HideCloseButton != true)
                {
                    builder.OpenElement(12, "button");
                    builder.AddAttribute(13, "type", "button");
                    builder.AddAttribute(14, "class", "blazored-modal-close");
                    builder.AddAttribute(15, "aria-label", "close");
                    builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(reference, () => reference.Close(ModalResult.Cancel())));
                    builder.AddContent(17, "×");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            builder.OpenComponent<CascadingValue<BlazoredModalInstance>>(18);
            builder.AddAttribute(19, "Value", new BlazoredModalInstance(reference));
            builder.AddAttribute(20, "IsFixed", true);
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent(22, reference.ComponentType);
                foreach (var parameter in reference.Parameters)
                    content.AddAttribute(23, parameter.Key, parameter.Value);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        public void Dispose()
        {
            Service.Changed -= OnChanged;
        }
    }
}
