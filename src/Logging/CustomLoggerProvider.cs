/*
 * Prepares the static HttpClient that loggers post through, with the API base address, a FundId
 * header and, when the assembly has a version, an X-Client-Version header. Each CreateLogger call
 * returns a new CustomLogger sharing that client.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System;
using System.Net.Http;

namespace MobileHealthFund.Web.Logging
{
    public class CustomLoggerProvider : ILoggerProvider
    {

        /// <summary>
        /// The field is static, so each new provider replaces it, and Dispose disposes whichever
        /// client was set last.
        /// </summary>
        private static HttpClient _httpClient;
        private readonly IJSRuntime _js;


        public CustomLoggerProvider(IJSRuntime js)
        {
            _httpClient = new HttpClient();
            // The trailing slash keeps relative paths under the base path: with a base ending in
            // /api, "Exceptions" resolves to /api/Exceptions instead of /Exceptions.
            _httpClient.BaseAddress = new Uri(FundConfiguration.BaseApiUrl + "/");

            _httpClient.DefaultRequestHeaders.Add("FundId", "YOUR_FUND_ID");

            var version = this.GetType().Assembly.GetName().Version?.ToString();

            if (!string.IsNullOrWhiteSpace(version))
            {
                _httpClient.DefaultRequestHeaders.Add("X-Client-Version", version);
            }

            _js = js;
        }

        public ILogger CreateLogger(string categoryName)
        {
            return new CustomLogger(_httpClient, _js);
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
