using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>The app runs in a web browser, which tells a page little about the device.</summary>
    public class DeviceInfo : IDeviceInfo
    {
        public string Model => "Browser";

        public string Manufacturer => string.Empty;

        public string Name => "Web";

        public string VersionString => Environment.OSVersion.VersionString;

        public DevicePlatform Platform => DevicePlatform.Unknown;
    }
}
