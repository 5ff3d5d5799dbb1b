namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>Keeps the claims the member has sent in.</summary>
    public interface ISubmittedClaimService
    {
    }

    public class SubmittedClaimService : ISubmittedClaimService
    {
    }
}
