using Xamarin.Essentials.Interfaces;

namespace MobileHealthFund.Web.Services
{
    /// <summary>The browser asks the member itself when a page needs a permission.</summary>
    public class Permissions : IPermissions
    {
    }
}
