namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>Settings shared by every member on this device, not tied to a session.</summary>
    public interface IGlobalSettings
    {
    }

    public class GlobalSettings : IGlobalSettings
    {
    }
}
