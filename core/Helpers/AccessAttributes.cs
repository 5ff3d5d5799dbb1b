namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>A view model that a member who is not signed in may open.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AllowAnonymousAccessAttribute : Attribute
    {
    }

    /// <summary>On the web this view model needs sign-in even where it also allows anonymous access.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WebRequiresAuthenticatedAccessAttribute : Attribute
    {
    }
}
