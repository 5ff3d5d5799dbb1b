/*
 * Declares Refit calls to fetch the signed-in membership and to store the member's device details.
 */
using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls about the signed-in member's membership.</summary>
    public interface IMembershipApi
    {
        [Get("/api/membership")]
        Task<Membership> GetMembership(CancellationToken cancellationToken);

        /// <summary>
        /// PUT sends the whole DeviceDetails record each time.
        /// </summary>
        [Put("/api/devices")]
        Task UpdateDeviceDetails([Body] DeviceDetails details, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Four strings describing the device.
    /// </summary>
    public record DeviceDetails(string Model, string Manufacturer, string Platform, string Version);
}
