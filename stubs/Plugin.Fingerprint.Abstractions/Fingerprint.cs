// Stand-in for the Plugin.Fingerprint.Abstractions package: the fingerprint service contract.
namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);
    }
}
