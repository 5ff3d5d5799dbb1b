/*
 * Keeps the flags, token expiry and username in plain preferences, and the token and person id in
 * secure storage. Nothing is cached, so every instance reads the same device values, and any flag
 * that was never set reads as false.
 */
using Xamarin.Essentials.Interfaces;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>
    /// Reads and writes straight through to the device's preferences and secure storage, so every
    /// instance sees the same values.
    /// </summary>
    public class UserSettings : IUserSettings
    {
        private const string TokenKey = "UserSettings_Token";
        private const string PersonIdKey = "UserSettings_PersonId";

        private readonly IPreferences _preferences;
        private readonly ISecureStorage _secureStorage;

        public UserSettings(IPreferences preferences, ISecureStorage secureStorage)
        {
            _preferences = preferences;
            _secureStorage = secureStorage;
        }

        /// <summary>
        /// Preference keys are the property names, so renaming one of these properties orphans the
        /// value already stored under the old name.
        /// </summary>
        public bool IsFundDetermined
        {
            get => _preferences.Get(nameof(IsFundDetermined), false);
            set => _preferences.Set(nameof(IsFundDetermined), value);
        }

        public bool HasRegistered
        {
            get => _preferences.Get(nameof(HasRegistered), false);
            set => _preferences.Set(nameof(HasRegistered), value);
        }

        public bool HasCookieConsent
        {
            get => _preferences.Get(nameof(HasCookieConsent), false);
            set => _preferences.Set(nameof(HasCookieConsent), value);
        }

        public DateTimeOffset TokenExpires
        {
            // Stored as a UTC DateTime and read back with a zero offset, so the instant survives.
            // When nothing is stored it reads DateTime.MinValue, so a device that never signed in
            // counts as expired.
            get => new DateTimeOffset(_preferences.Get(nameof(TokenExpires), DateTime.MinValue), TimeSpan.Zero);
            set => _preferences.Set(nameof(TokenExpires), value.UtcDateTime);
        }

        public string Username
        {
            get => _preferences.Get(nameof(Username), (string)null);
            set => _preferences.Set(nameof(Username), value);
        }

        public Task<string> GetToken() => _secureStorage.GetAsync(TokenKey);

        public Task SetToken(string token) => _secureStorage.SetAsync(TokenKey, token);

        public async Task<int> GetPersonId()
        {
            // A missing or unparsable stored value gives 0, meaning no person is chosen.
            return int.TryParse(await _secureStorage.GetAsync(PersonIdKey), out var personId) ? personId : 0;
        }

        public Task SetPersonId(int personId) => _secureStorage.SetAsync(PersonIdKey, personId.ToString());

        public void ClearSession()
        {
            _secureStorage.Remove(TokenKey);
            _secureStorage.Remove(PersonIdKey);
            // Writing through the setter stores the earliest date, so the token counts as expired.
            // Username and the flags are kept.
            TokenExpires = DateTimeOffset.MinValue;
        }
    }
}
