using System.Reflection;
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json;
using Blazored.LocalStorage;
using Bunit;
using FundApi;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Tests
{
    /// <summary>
    /// The app as the program builds it, rendered with bUnit: Program's own service set, its HTTP
    /// clients sent to the member API stand-in hosted in this process, and the browser's local
    /// storage kept in memory.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        private readonly WebApplicationFactory<Program> _fundApi = new();

        /// <summary>The app of the running test; tests run one at a time.</summary>
        public static TestApp Current { get; private set; }

        public TestApp()
        {
            Current = this;
            Context.JSInterop.Mode = JSRuntimeMode.Loose;
            AddProgramServices(Context.Services);
            Context.Services.AddSingleton<InMemoryLocalStorage>();
            Context.Services.AddSingleton<ISyncLocalStorageService>(sp => sp.GetRequiredService<InMemoryLocalStorage>());
            Context.Services.ConfigureAll<HttpClientFactoryOptions>(options =>
                options.HttpMessageHandlerBuilderActions.Add(handlers => handlers.PrimaryHandler = _fundApi.Server.CreateHandler()));
            NavigationHelper.MainNavigationStack.Clear();
            NavigationHelper.ModalNavigationStack.Clear();
            // The pages of earlier tests stay subscribed to NavigationHelper's static event.
            typeof(NavigationHelper).GetField(nameof(NavigationHelper.PropertyChanged), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            MFACodeEntryViewModel.ResendWaitSeconds = 0;
        }

        public BunitContext Context { get; } = new BunitContext();

        /// <summary>Adds the services Program registers, as the browser host would hand them over.</summary>
        public static void AddProgramServices(IServiceCollection services)
        {
            MobileHealthFund.Web.Program.ConfigureServices((services, new LoggingBuilder(services), new HostEnvironment()));
        }

        /// <summary>The stand-in's data, as the running stand-in holds it.</summary>
        public FundStore Store => _fundApi.Services.GetRequiredService<FundStore>();

        public T Get<T>() where T : notnull => Context.Services.GetRequiredService<T>();

        /// <summary>
        /// Signs in through the sign-in view models up to the code entry page, the code sent by the
        /// member's first way of receiving one.
        /// </summary>
        public async Task<MFACodeEntryViewModel> StartSignIn(string username, string password, ViewModelNavigationParameters goOnTo = null)
        {
            var signIn = Get<SignInViewModel>();
            signIn.Prepare(goOnTo);
            signIn.Username = username;
            signIn.Password = password;
            await signIn.SignInCommand.ExecuteAsync();
            var delivery = (MFACodeDeliverySelectionViewModel)NavigationHelper.MainNavigationStack.Last();
            delivery.SelectedMfaAuth = delivery.AvailableMfaAuthenticators.First();
            await delivery.NextCommand.ExecuteAsync();
            return (MFACodeEntryViewModel)NavigationHelper.MainNavigationStack.Last();
        }

        /// <summary>Signs a member in through the sign-in view models, as the given person of the membership.</summary>
        public async Task SignIn(string username, string password, int personId)
        {
            var entry = await StartSignIn(username, password);
            entry.Code = LastSentCode;
            await entry.NextCommand.ExecuteAsync();
            await Get<IUserSettings>().SetPersonId(personId);
            NavigationHelper.MainNavigationStack.Clear();
        }

        /// <summary>The last code the stand-in "sent".</summary>
        public string LastSentCode => Store.SentCodes.Last().Code;

        public void Dispose()
        {
            Context.Dispose();
            _fundApi.Dispose();
        }

        private sealed class LoggingBuilder(IServiceCollection services) : ILoggingBuilder
        {
            public IServiceCollection Services { get; } = services;
        }

        private sealed class HostEnvironment : IWebAssemblyHostEnvironment
        {
            public string Environment => "Development";
            public string BaseAddress => "http://localhost/";
        }
    }

    /// <summary>The browser's local storage, kept in memory the way the browser keeps it: as JSON text.</summary>
    public sealed class InMemoryLocalStorage : ISyncLocalStorageService
    {
        private readonly Dictionary<string, string> _items = new();

        public event EventHandler<ChangingEventArgs> Changing { add { } remove { } }
        public event EventHandler<ChangedEventArgs> Changed { add { } remove { } }

        public void Clear() => _items.Clear();
        public T GetItem<T>(string key) => _items.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default;
        public string GetItemAsString(string key) => _items.TryGetValue(key, out var json) ? json : null;
        public string Key(int index) => _items.Keys.ElementAt(index);
        public IEnumerable<string> Keys() => _items.Keys.ToList();
        public bool ContainKey(string key) => _items.ContainsKey(key);
        public int Length() => _items.Count;
        public void RemoveItem(string key) => _items.Remove(key);
        public void RemoveItems(IEnumerable<string> keys) { foreach (var key in keys) _items.Remove(key); }
        public void SetItem<T>(string key, T data) => _items[key] = JsonSerializer.Serialize(data);
        public void SetItemAsString(string key, string data) => _items[key] = data;
    }

    /// <summary>
    /// A test's clicks and typing, run on the renderer's dispatcher as a browser runs them on its one
    /// thread: otherwise a render that a view model's finished call starts can come between reading an
    /// element's event handler and dispatching to it, and the event is lost. Being in this namespace,
    /// these are found before bUnit's own.
    /// </summary>
    public static class UserActions
    {
        public static void Click(this IElement element) => OnDispatcher(() => EventHandlerDispatchExtensions.Click(element, new MouseEventArgs()));

        public static void Change<T>(this IElement element, T value) => OnDispatcher(() => EventHandlerDispatchExtensions.Change(element, value));

        public static void Input<T>(this IElement element, T value) => OnDispatcher(() => EventHandlerDispatchExtensions.Input(element, value));

        public static void Submit(this IElement element) => OnDispatcher(() => EventHandlerDispatchExtensions.Submit(element, EventArgs.Empty));

        private static void OnDispatcher(Action action) => TestApp.Current.Context.Renderer.Dispatcher.InvokeAsync(action).GetAwaiter().GetResult();
    }
}
