/*
 * Forwards exceptions to the server. It reports every level as enabled and supports no scopes, yet
 * it posts only entries at Error or above that carry an exception, as JSON holding the exception's
 * Message and StackTrace. The formatter, state and event id are ignored.
 */
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace MobileHealthFund.Web.Logging
{
    /// <summary>
    /// HttpClient required to log exceptions.
    /// </summary>
    public class CustomLogger : ILogger
    {
        private readonly HttpClient _httpClient;
        private readonly IJSRuntime _js;

        public CustomLogger(HttpClient httpClient, IJSRuntime js)
        {
            _httpClient = httpClient;
            _js = js;
        }


        public IDisposable? BeginScope<TState>(TState state)
        {
            return null;
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return true;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception,
            Func<TState, Exception, string>? formatter)
        {
            if (logLevel >= LogLevel.Error && exception is not null)
            {
                try
                {

                    StringContent stringContent = new StringContent(
                        JsonSerializer.Serialize(new { exception.Message, exception.StackTrace }),
                        Encoding.UTF8, "application/json");

                    // This is a relative path, resolved against the client's BaseAddress.
                    var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, "Exceptions");
                    httpRequestMessage.Content = stringContent;

                    // The send is not awaited, so the empty catch only sees exceptions thrown
                    // while starting it, and the outcome of the request is not observed.
                    _httpClient.SendAsync(httpRequestMessage);
                }
                catch
                {
                }
            }
        }
    }
}
