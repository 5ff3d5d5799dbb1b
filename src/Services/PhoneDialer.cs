using Microsoft.JSInterop;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Hands the number to the device's dialer through a tel link.</summary>
    public class PhoneDialer : IPhoneDialer
    {
        private readonly IJSRuntime _jsRuntime;

        public PhoneDialer(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public void Open(string number)
        {
            _ = _jsRuntime.InvokeVoidAsync("open", "tel:" + number.Replace(" ", string.Empty), "_self");
        }
    }
}
