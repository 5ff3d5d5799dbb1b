/*
 * Reports the version of the assembly that holds this class, or null when that assembly has no
 * version.
 */
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    public class VersionTracking : IVersionTracking
    {
        public string CurrentVersion => GetType().Assembly.GetName().Version?.ToString();
    }
}
