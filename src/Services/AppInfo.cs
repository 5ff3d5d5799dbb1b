/*
 * Supplies app information to code written against the Xamarin.Essentials IAppInfo interface:
 * fixed or empty values, plus a version string read from this assembly.
 */
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    public class AppInfo : IAppInfo
    {
        private static string _version;

        public string PackageName => "";

        public string Name => "";

        public string VersionString
        {
            get
            {
                // The cache is static, so every instance shares the first value read; a null
                // result is read again on each call.
                if (_version == null)
                {
                    _version = GetType().Assembly.GetName().Version?.ToString();
                }

                return _version;
            }
        }

        public Version Version => new Version(1, 0);

        public string BuildString => "1";

        public Xamarin.Essentials.AppTheme RequestedTheme => Xamarin.Essentials.AppTheme.Unspecified;

        public void ShowSettingsUI() { }
    }
}
