namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>Whether a member is signed in on this device.</summary>
    public interface IAuthenticationHelper
    {
        bool IsAuthenticated { get; set; }

        event EventHandler AuthenticatedChanged;

        void InvokeAuthenticatedChanged();
    }
}
