// Stand-in for the Xamarin.Essentials.Interfaces package: the I-interfaces over Xamarin.Essentials'
// device APIs, with the members the app calls. The web app implements each for the browser.
namespace Xamarin.Essentials.Interfaces
{
    public interface IAppInfo
    {
        string PackageName { get; }
        string Name { get; }
        string VersionString { get; }
        Version Version { get; }
        string BuildString { get; }
        AppTheme RequestedTheme { get; }
        void ShowSettingsUI();
    }

    public interface IDeviceInfo
    {
        string Model { get; }
        string Manufacturer { get; }
        string Name { get; }
        string VersionString { get; }
        DevicePlatform Platform { get; }
    }

    public interface IPreferences
    {
        bool ContainsKey(string key);
        void Remove(string key);
        string Get(string key, string defaultValue);
        bool Get(string key, bool defaultValue);
        int Get(string key, int defaultValue);
        DateTime Get(string key, DateTime defaultValue);
        void Set(string key, string value);
        void Set(string key, bool value);
        void Set(string key, int value);
        void Set(string key, DateTime value);
    }

    public interface ISecureStorage
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
    }

    /// <summary>
    /// Empty here, unlike Xamarin.Essentials' IPermissions, which declares CheckStatusAsync and
    /// RequestAsync for each permission type.
    /// </summary>
    public interface IPermissions
    {
    }

    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
    }

    public interface IVersionTracking
    {
        string CurrentVersion { get; }
    }

    public interface IBrowser
    {
        Task OpenAsync(string uri, BrowserLaunchMode launchMode);
    }

    public interface IEmail
    {
        Task ComposeAsync(EmailMessage message);
    }

    public interface IPhoneDialer
    {
        void Open(string number);
    }

    public interface IClipboard
    {
        Task SetTextAsync(string text);
    }

    public interface ILauncher
    {
        Task<bool> TryOpenAsync(string uri);
    }

    public interface IFilePicker
    {
        Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null);
    }

    public interface IMediaPicker
    {
        bool IsCaptureSupported { get; }
        Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null);
        Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null);
    }

    public interface IWebAuthenticator
    {
        Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl);
    }
}
