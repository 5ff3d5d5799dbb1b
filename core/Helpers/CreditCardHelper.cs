namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>Checks the card details a member types in.</summary>
    public interface ICreditCardHelper
    {
    }

    public class CreditCardHelper : ICreditCardHelper
    {
    }
}
