/*
 * Stores typed preferences in synchronous browser local storage, with every key given a prefix.
 * Each Get first checks that the prefixed key exists and returns the caller's default when it does
 * not.
 */
using Blazored.LocalStorage;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Preferences kept in the browser's local storage, so they survive a reload.</summary>
    public class Preferences : IPreferences
    {
        /// <summary>
        /// The prefix keeps these keys apart from other entries in the same local storage.
        /// </summary>
        private const string Prefix = "Preferences_";

        private readonly ISyncLocalStorageService _localStorage;

        public Preferences(ISyncLocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        /// <summary>
        /// Callers pass bare keys; every member adds the prefix, so "theme" is stored as
        /// "Preferences_theme".
        /// </summary>
        public bool ContainsKey(string key) => _localStorage.ContainKey(Prefix + key);

        public void Remove(string key) => _localStorage.RemoveItem(Prefix + key);

        public string Get(string key, string defaultValue) => Read(key, defaultValue);
        public bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public int Get(string key, int defaultValue) => Read(key, defaultValue);
        public DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue);

        /// <summary>
        /// Each overload stores the value in its own type, and Read later returns it as the
        /// matching type.
        /// </summary>
        public void Set(string key, string value) => _localStorage.SetItem(Prefix + key, value);
        public void Set(string key, bool value) => _localStorage.SetItem(Prefix + key, value);
        public void Set(string key, int value) => _localStorage.SetItem(Prefix + key, value);
        public void Set(string key, DateTime value) => _localStorage.SetItem(Prefix + key, value);

        /// <summary>
        /// A missing key never reaches GetItem: Get("count", 0) with nothing stored returns 0.
        /// </summary>
        private T Read<T>(string key, T defaultValue)
        {
            return ContainsKey(key) ? _localStorage.GetItem<T>(Prefix + key) : defaultValue;
        }
    }
}
