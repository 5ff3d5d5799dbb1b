/*
 * Turns crash reports into error log entries, with the optional properties flattened into a single
 * message argument.
 */
using Fusion.MobileHealthFund.Core.Services;
using Microsoft.Extensions.Logging;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Logs errors, which CustomLogger sends on to the fund API.</summary>
    public class CrashService : ICrashService
    {
        private readonly ILogger<CrashService> _logger;

        public CrashService(ILogger<CrashService> logger)
        {
            _logger = logger;
        }

        public void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            // The pairs are joined with their default text, so a=1 and b=2 give "[a, 1], [b, 2]";
            // null properties give an empty string.
            _logger.LogError(exception, "{Properties}", properties is null ? string.Empty : string.Join(", ", properties));
        }
    }
}
