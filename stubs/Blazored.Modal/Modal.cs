// Stand-in for the Blazored.Modal package: a modal service whose dialogs CascadingBlazoredModal
// really shows, each one closed through its reference or its BlazoredModalInstance.
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Blazored.Modal
{
    public class ModalOptions
    {
        public bool? DisableBackgroundCancel { get; set; }
        public bool? ActivateFocusTrap { get; set; }
        public bool? HideHeader { get; set; }
        public bool? HideCloseButton { get; set; }
        public string PositionCustomClass { get; set; }
    }

    public class ModalParameters : Dictionary<string, object>
    {
        public new ModalParameters Add(string parameterName, object value)
        {
            this[parameterName] = value;
            return this;
        }
    }

    public class ModalResult
    {
        private ModalResult(object data, bool cancelled)
        {
            Data = data;
            Cancelled = cancelled;
        }

        public object Data { get; }
        public bool Cancelled { get; }
        public bool Confirmed => !Cancelled;

        /// <summary>
        /// Only the data is kept in this stub; Blazored.Modal's ModalResult also records the data's
        /// type, as DataType.
        /// </summary>
        public static ModalResult Ok<T>(T result) => new ModalResult(result, false);
        public static ModalResult Cancel() => new ModalResult(null, true);
    }

    public interface IModalReference
    {
        Task<ModalResult> Result { get; }
        void Close();
        void Close(ModalResult result);
    }

    /// <summary>One open dialog: what it shows, and the task its caller awaits.</summary>
    public class ModalReference : IModalReference
    {
        private readonly TaskCompletionSource<ModalResult> _result = new();
        private readonly ModalService _service;

        internal ModalReference(ModalService service, Type componentType, string title, ModalParameters parameters, ModalOptions options)
        {
            _service = service;
            ComponentType = componentType;
            Title = title;
            Parameters = parameters ?? new ModalParameters();
            Options = options ?? new ModalOptions();
        }

        public Type ComponentType { get; }
        public string Title { get; }
        public ModalParameters Parameters { get; }
        public ModalOptions Options { get; }
        public Task<ModalResult> Result => _result.Task;

        public void Close() => Close(ModalResult.Ok<object>(null));

        public void Close(ModalResult result)
        {
            _service.Remove(this);
            _result.TrySetResult(result);
        }
    }

    /// <summary>Cascaded to the component a dialog shows, so it can close itself.</summary>
    public class BlazoredModalInstance
    {
        private readonly ModalReference _reference;

        internal BlazoredModalInstance(ModalReference reference)
        {
            _reference = reference;
        }

        public Task CloseAsync() => CloseAsync(ModalResult.Ok<object>(null));

        public Task CloseAsync(ModalResult result)
        {
            _reference.Close(result);
            return Task.CompletedTask;
        }

        public Task CancelAsync() => CloseAsync(ModalResult.Cancel());

        internal ModalReference Reference => _reference;
    }

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddBlazoredModal(this IServiceCollection services)
        {
            return services.AddScoped<IModalService, ModalService>();
        }
    }
}

namespace Blazored.Modal.Services
{
    public interface IModalService
    {
        IModalReference Show<TComponent>() where TComponent : IComponent;
        IModalReference Show<TComponent>(string title) where TComponent : IComponent;
        IModalReference Show<TComponent>(string title, ModalOptions options) where TComponent : IComponent;
        IModalReference Show<TComponent>(string title, ModalParameters parameters) where TComponent : IComponent;
        IModalReference Show<TComponent>(string title, ModalParameters parameters, ModalOptions options) where TComponent : IComponent;
    }

    public class ModalService : IModalService
    {
        private readonly List<ModalReference> _open = new();

        /// <summary>Raised whenever a dialog opens or closes, so the host re-renders.</summary>
        public event Action Changed;

        public IReadOnlyList<ModalReference> OpenModals => _open;

        public IModalReference Show<TComponent>() where TComponent : IComponent => Show<TComponent>(string.Empty);
        public IModalReference Show<TComponent>(string title) where TComponent : IComponent => Show<TComponent>(title, null, null);
        public IModalReference Show<TComponent>(string title, ModalOptions options) where TComponent : IComponent => Show<TComponent>(title, null, options);
        public IModalReference Show<TComponent>(string title, ModalParameters parameters) where TComponent : IComponent => Show<TComponent>(title, parameters, null);

        public IModalReference Show<TComponent>(string title, ModalParameters parameters, ModalOptions options) where TComponent : IComponent
        {
            var reference = new ModalReference(this, typeof(TComponent), title, parameters, options);
            _open.Add(reference);
            Changed?.Invoke();
            return reference;
        }

        internal void Remove(ModalReference reference)
        {
            if (_open.Remove(reference))
                Changed?.Invoke();
        }
    }
}
