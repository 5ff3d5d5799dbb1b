namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts that only the view models show.</summary>
    public static partial class Resources
    {
        public static string CodeRequired { get; } = "Please enter the code we sent you.";
        public static string GenericErrorMessage { get; } = "Something went wrong. Please try again.";
        public static string MembershipIdRequired { get; } = "Please enter your membership ID.";
        public static string NoConnectionMessage { get; } = "We couldn't reach Health Fund. Check your connection and try again.";
        public static string PasswordRequired { get; } = "Please enter your password.";
        public static string ResendCodeInSeconds { get; } = "You can ask for a new code in {0} seconds.";
        public static string SessionExpired { get; } = "Your session has expired. Please sign in again.";
        public static string TermsAndConditionsText { get; } = "<p>These terms and conditions apply to your use of the Health Fund member app.</p><p>You must keep your membership ID and password private. Information in the app about your cover and benefits is a guide only; your policy documents set out your cover.</p><p>We collect and handle your personal information in line with our privacy policy.</p>";
        public static string WeSentYourCodeBySms { get; } = "We sent a code by SMS to {0}.";
        public static string WeSentYourCodeByEmail { get; } = "We sent a code to your email address {0}.";
        public static string YouCanReceiveMfaCodeDescription { get; } = "Choose where we should send your one-time security code.";
    }
}
