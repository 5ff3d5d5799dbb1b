/*
 * Builds a mailto link from the message and sends the current page to it, so the browser can hand
 * the message to a mail program.
 */
using Microsoft.JSInterop;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>Hands the message to the member's mail program through a mailto link.</summary>
    public class Email : IEmail
    {
        private readonly IJSRuntime _jsRuntime;

        public Email(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public async Task ComposeAsync(EmailMessage message)
        {
            // A null recipient list gives an empty address part, and the addresses are joined with
            // commas as given.
            var to = string.Join(",", message.To ?? new List<string>());
            // Subject and body are percent-escaped and null counts as empty, so "A & B" becomes
            // A%20%26%20B.
            var link = $"mailto:{to}?subject={Uri.EscapeDataString(message.Subject ?? "")}&body={Uri.EscapeDataString(message.Body ?? "")}";
            await _jsRuntime.InvokeVoidAsync("open", link, "_self");
        }
    }
}
