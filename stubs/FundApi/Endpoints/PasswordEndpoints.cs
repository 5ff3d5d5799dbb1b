using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>
    /// Registering for online access and resetting a forgotten password: the member gives their
    /// membership ID, last name and birth date, a code is sent by SMS or email and checked, then the
    /// new password is set. And changing the signed-in member's password.
    /// </summary>
    public class PasswordEndpoints : IEndpoints
    {
        public record VerificationRequest(string MembershipId, string LastName, string DateOfBirth);
        public record CodeRequest(string Token, string AuthenticatorId);
        public record CodeVerifyRequest(string Token, string Code);
        public record SetPasswordRequest(string Token, string Password);
        public record ChangePasswordRequest(string CurrentPassword, string NewPassword);

        /// <summary>A registration or reset under way.</summary>
        private record PendingReset(string Token, Member Member, bool IsRegistration, DateTimeOffset ExpiresUtc)
        {
            public string Code { get; set; }
            public bool CodeConfirmed { get; set; }
        }

        private static readonly TimeSpan ResetLength = TimeSpan.FromMinutes(15);

        private readonly ConcurrentDictionary<string, PendingReset> _pending = new();

        public void Map(WebApplication app)
        {
            app.MapPost("/api/register", (VerificationRequest request, FundStore store) => Start(store, request, true));

            app.MapPost("/api/password/reset", (VerificationRequest request, FundStore store) => Start(store, request, false));

            app.MapPost("/api/password/code", (CodeRequest request, FundStore store) =>
            {
                if (!TryPending(request.Token, out var pending))
                {
                    return TimedOut();
                }
                var destination = request.AuthenticatorId switch
                {
                    "sms" when !string.IsNullOrWhiteSpace(pending.Member.Mobile) => pending.Member.Mobile,
                    "email" when !string.IsNullOrWhiteSpace(pending.Member.Email) => pending.Member.Email,
                    _ => null,
                };
                if (destination is null)
                {
                    return FundStore.Error("We can't send a code that way.");
                }
                pending.Code = FundStore.NewCode();
                pending.CodeConfirmed = false;
                store.Send(request.AuthenticatorId, destination, $"{(pending.IsRegistration ? "Registration" : "Password reset")} for {pending.Member.MembershipId} person {pending.Member.PersonId}", pending.Code);
                return Results.NoContent();
            });

            app.MapPost("/api/password/code/verify", (CodeVerifyRequest request) =>
            {
                if (!TryPending(request.Token, out var pending))
                {
                    return TimedOut();
                }
                if (pending.Code is null || pending.Code != request.Code?.Trim())
                {
                    return FundStore.Error("The code you entered is incorrect.");
                }
                pending.CodeConfirmed = true;
                return Results.NoContent();
            });

            app.MapPost("/api/password", (SetPasswordRequest request, FundStore store) =>
            {
                if (!TryPending(request.Token, out var pending))
                {
                    return TimedOut();
                }
                if (!pending.CodeConfirmed)
                {
                    return FundStore.Error("Please enter the code we sent you first.");
                }
                if (!MeetsRules(request.Password))
                {
                    return FundStore.Error("Your password doesn't meet the requirements.");
                }
                lock (store.Lock)
                {
                    pending.Member.Password = request.Password;
                    pending.Member.Registered = true;
                }
                _pending.TryRemove(pending.Token, out _);
                return Results.NoContent();
            });

            app.MapPost("/api/password/change", (HttpContext context, ChangePasswordRequest request, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    var member = store.FindMember(session.Username);
                    if (member.Password != request.CurrentPassword)
                    {
                        return FundStore.Error("The current password you entered is incorrect.");
                    }
                    if (!MeetsRules(request.NewPassword))
                    {
                        return FundStore.Error("Your password doesn't meet the requirements.");
                    }
                    member.Password = request.NewPassword;
                }
                return Results.NoContent();
            }));
        }

        /// <summary>
        /// Finds the member whose membership has a person of that last name and birth date: for a
        /// registration one without online access, for a reset one with it.
        /// </summary>
        private IResult Start(FundStore store, VerificationRequest request, bool isRegistration)
        {
            Member member = null;
            lock (store.Lock)
            {
                if (request.MembershipId is not null && store.Memberships.TryGetValue(request.MembershipId.Trim(), out var membership))
                {
                    var person = membership["people"].AsArray().FirstOrDefault(p =>
                        string.Equals((string)p["surname"], request.LastName?.Trim(), StringComparison.OrdinalIgnoreCase)
                        && (string)p["birthDate"] == request.DateOfBirth);
                    member = person is null ? null : store.Members.FirstOrDefault(m => m.MembershipId == request.MembershipId.Trim() && m.PersonId == (int)person["personId"]);
                }
            }
            if (member is not null && member.Registered && isRegistration)
            {
                return FundStore.Error("You're already registered for online access. Please sign in, or reset your password if you've forgotten it.");
            }
            if (member is null || member.Registered == isRegistration)
            {
                return FundStore.Error("The details you entered don't match our records.");
            }
            var pending = new PendingReset(FundStore.NewToken(), member, isRegistration, DateTimeOffset.UtcNow.Add(ResetLength));
            _pending[pending.Token] = pending;
            return Results.Json(new { token = pending.Token, communications = AuthEndpoints.Authenticators(member) }, FundStore.JsonOptions);
        }

        private bool TryPending(string token, out PendingReset pending) =>
            _pending.TryGetValue(token ?? string.Empty, out pending) && pending.ExpiresUtc > DateTimeOffset.UtcNow;

        private static IResult TimedOut() => FundStore.Error("This has timed out. Please start again.", StatusCodes.Status401Unauthorized);

        /// <summary>The app's password rules: at least 8 characters, an uppercase and a lowercase letter and a number.</summary>
        private static bool MeetsRules(string password) =>
            password is { Length: >= 8 } && password.Any(char.IsUpper) && password.Any(char.IsLower) && password.Any(char.IsDigit);
    }
}
