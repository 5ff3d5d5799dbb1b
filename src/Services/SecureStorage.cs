using Blazored.LocalStorage;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>
    /// A browser has no secure store for a page's script, so these values sit in local storage
    /// under their own prefix.
    /// </summary>
    public class SecureStorage : ISecureStorage
    {
        private const string Prefix = "SecureStorage_";

        private readonly ISyncLocalStorageService _localStorage;

        public SecureStorage(ISyncLocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        public Task<string> GetAsync(string key)
        {
            return Task.FromResult(_localStorage.ContainKey(Prefix + key) ? _localStorage.GetItem<string>(Prefix + key) : null);
        }

        public Task SetAsync(string key, string value)
        {
            _localStorage.SetItem(Prefix + key, value);
            return Task.CompletedTask;
        }

        public bool Remove(string key)
        {
            var existed = _localStorage.ContainKey(Prefix + key);
            _localStorage.RemoveItem(Prefix + key);
            return existed;
        }
    }
}
