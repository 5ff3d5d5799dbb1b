using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>The app was loaded over the network, so it counts as online; failed calls say otherwise.</summary>
    public class Connectivity : IConnectivity
    {
        public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }
}
