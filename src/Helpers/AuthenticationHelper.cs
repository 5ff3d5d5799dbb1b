/*
 * Keeps a signed-in flag in synchronous browser local storage and combines it with the token
 * expiry from user settings, so the flag only counts while the token is live. Reading the property
 * after the token has expired writes false back through the setter. The setter writes and raises
 * AuthenticatedChanged only when the new value differs from the stored one.
 */
using System;
using Fusion.MobileHealthFund.Core.Helpers;
using Blazored.LocalStorage;

namespace MobileHealthFund.Web.Helpers
{
    public class AuthenticationHelper: IAuthenticationHelper
    {
        private const string IsAuthenticatedKey = "AuthenticationHelper_IsAuthenticated";

        IUserSettings _userSettings;
        ISyncLocalStorageService _localStorageService;
        
        public AuthenticationHelper(IUserSettings userSettings, ISyncLocalStorageService localStorageService)
        {
            _userSettings = userSettings;
            _localStorageService = localStorageService;
        }

        public bool IsAuthenticated
        {
            get
            {
                if (_localStorageService.ContainKey(IsAuthenticatedKey))
                {
                    var isAuthenticated = _localStorageService.GetItem<bool>(IsAuthenticatedKey);
                    // TokenExpires is compared with UTC now, so a token that lapsed a second ago
                    // makes the session expired even while the stored flag is still true.
                    var isExpiredSession = _userSettings.TokenExpires < DateTimeOffset.UtcNow;
                    if (isAuthenticated && isExpiredSession)
                    {
                        // Goes through the setter, which stores false and raises
                        // AuthenticatedChanged once; later reads find false and skip this branch.
                        IsAuthenticated = false;
                    }
                    return isAuthenticated && !isExpiredSession;
                }
                return false;
            }

            set
            {
                // A missing key counts as false, so setting false on a fresh store writes nothing
                // and raises no event.
                var wasAuthenticated = false;
                if (_localStorageService.ContainKey(IsAuthenticatedKey))
                { 
                    wasAuthenticated = _localStorageService.GetItem<bool>(IsAuthenticatedKey);
                }
                if (wasAuthenticated != value)
                {
                    _localStorageService.SetItem(IsAuthenticatedKey, value);
                    AuthenticatedChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        public event EventHandler AuthenticatedChanged;

        /// <summary>
        /// Raises the change event without touching storage, letting callers make listeners
        /// refresh.
        /// </summary>
        public void InvokeAuthenticatedChanged()
        {
            AuthenticatedChanged?.Invoke(this, null);
        }
    }
}
