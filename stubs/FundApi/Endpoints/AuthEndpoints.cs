using System.Net;

namespace FundApi
{
    /// <summary>
    /// Sign-in: username and password, then a one-time code sent by SMS or email; and a plain
    /// sign-in page whose code the app exchanges for a token.
    /// </summary>
    public class AuthEndpoints : IEndpoints
    {
        public record SignInRequest(string Username, string Password);
        public record MfaChallengeRequest(string MfaToken, string AuthenticatorId);
        public record MfaVerifyRequest(string MfaToken, string Code);
        public record OAuthCodeRequest(string Code);

        private static readonly TimeSpan SignInLength = TimeSpan.FromMinutes(10);

        public void Map(WebApplication app)
        {
            app.MapPost("/api/auth/signin", (SignInRequest request, FundStore store) =>
            {
                var member = store.SignInMember(request.Username, request.Password);
                if (member is null)
                {
                    return FundStore.Error("The membership ID or password you entered is incorrect.");
                }
                var pending = new PendingSignIn(FundStore.NewToken(), member.Username, DateTimeOffset.UtcNow.Add(SignInLength));
                store.PendingSignIns[pending.MfaToken] = pending;
                return Results.Json(new { mfaToken = pending.MfaToken, authenticators = Authenticators(member) }, FundStore.JsonOptions);
            });

            app.MapPost("/api/auth/mfa/challenge", (MfaChallengeRequest request, FundStore store) =>
            {
                if (!TryPending(store, request.MfaToken, out var pending, out var member))
                {
                    return FundStore.Error("Your sign-in has timed out. Please sign in again.", StatusCodes.Status401Unauthorized);
                }
                var destination = request.AuthenticatorId switch
                {
                    "sms" when !string.IsNullOrWhiteSpace(member.Mobile) => member.Mobile,
                    "email" when !string.IsNullOrWhiteSpace(member.Email) => member.Email,
                    _ => null,
                };
                if (destination is null)
                {
                    return FundStore.Error("We can't send a code that way.");
                }
                pending.Code = FundStore.NewCode();
                store.Send(request.AuthenticatorId, destination, $"Sign-in for {member.Username}", pending.Code);
                return Results.NoContent();
            });

            app.MapPost("/api/auth/mfa/verify", (MfaVerifyRequest request, FundStore store) =>
            {
                if (!TryPending(store, request.MfaToken, out var pending, out var member))
                {
                    return FundStore.Error("Your sign-in has timed out. Please sign in again.", StatusCodes.Status401Unauthorized);
                }
                if (pending.Code is null || pending.Code != request.Code?.Trim())
                {
                    return FundStore.Error("The code you entered is incorrect.");
                }
                store.PendingSignIns.TryRemove(pending.MfaToken, out _);
                return TokenResult(store.StartSession(member));
            });

            app.MapPost("/api/auth/signout", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                store.Sessions.TryRemove(session.Token, out _);
                return Results.NoContent();
            }));

            app.MapGet("/oauth/authorize", (string redirect_uri) => Results.Content(SignInPage(redirect_uri, null), "text/html"));

            app.MapPost("/oauth/authorize", async (HttpContext context, FundStore store) =>
            {
                var form = await context.Request.ReadFormAsync();
                var redirectUri = form["redirect_uri"].ToString();
                var member = store.SignInMember(form["username"], form["password"]);
                if (member is null)
                {
                    return Results.Content(SignInPage(redirectUri, "The membership ID or password you entered is incorrect."), "text/html");
                }
                var code = FundStore.NewToken();
                store.OAuthCodes[code] = member.Username;
                return Results.Redirect($"{redirectUri}?code={Uri.EscapeDataString(code)}");
            });

            app.MapPost("/api/auth/oauth/token", (OAuthCodeRequest request, FundStore store) =>
            {
                if (request.Code is null || !store.OAuthCodes.TryRemove(request.Code, out var username))
                {
                    return FundStore.Error("The sign-in code is not valid.");
                }
                return TokenResult(store.StartSession(store.FindMember(username)));
            });
        }

        /// <summary>The member's phone and email, with most of each hidden.</summary>
        internal static List<object> Authenticators(Member member)
        {
            var authenticators = new List<object>();
            if (!string.IsNullOrWhiteSpace(member.Mobile))
            {
                var digits = member.Mobile.Replace(" ", string.Empty);
                authenticators.Add(new { id = "sms", oobChannel = "sms", maskedName = $"{new string('*', Math.Max(0, digits.Length - 3))}{digits[^Math.Min(3, digits.Length)..]}" });
            }
            if (!string.IsNullOrWhiteSpace(member.Email))
            {
                var at = member.Email.IndexOf('@');
                authenticators.Add(new { id = "email", oobChannel = "email", maskedName = at > 1 ? $"{member.Email[0]}{new string('*', at - 1)}{member.Email[at..]}" : member.Email });
            }
            return authenticators;
        }

        private static bool TryPending(FundStore store, string mfaToken, out PendingSignIn pending, out Member member)
        {
            member = null;
            if (mfaToken is null || !store.PendingSignIns.TryGetValue(mfaToken, out pending) || pending.ExpiresUtc < DateTimeOffset.UtcNow)
            {
                pending = null;
                return false;
            }
            member = store.FindMember(pending.Username);
            return member is not null;
        }

        private static IResult TokenResult(Session session) =>
            Results.Json(new { token = session.Token, expiresUtc = session.ExpiresUtc }, FundStore.JsonOptions);

        private static string SignInPage(string redirectUri, string error) => $"""
            <!DOCTYPE html>
            <html><head><title>Sign in</title></head><body>
            <h1>Sign in</h1>
            <p style="color:#b00">{WebUtility.HtmlEncode(error)}</p>
            <form method="post" action="/oauth/authorize">
              <input type="hidden" name="redirect_uri" value="{WebUtility.HtmlEncode(redirectUri)}" />
              <label>Membership ID <input name="username" autocomplete="username" /></label>
              <label>Password <input name="password" type="password" autocomplete="current-password" /></label>
              <button type="submit">Sign in</button>
            </form>
            </body></html>
            """;
    }
}
