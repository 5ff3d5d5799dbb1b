using Plugin.Fingerprint.Abstractions;

namespace MobileHealthFund.Web.Services
{
    /// <summary>A browser has no fingerprint reader for the app.</summary>
    public class FingerprintService : IFingerprint
    {
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(false);
    }
}
