/*
 * Checks that every non-generic service Program registers resolves in TestApp, and that Start
 * renders its sign-in form.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MobileHealthFund.Web.Pages;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class StartTests
    {
        [Fact]
        public void EveryServiceTheProgramRegistersResolves()
        {
            var registered = new ServiceCollection();
            // A separate collection lists Program's registrations; open generic definitions are
            // skipped because GetService cannot resolve them without type arguments.
            TestApp.AddProgramServices(registered);
            using var app = new TestApp();

            foreach (var descriptor in registered.Where(d => !d.ServiceType.IsGenericTypeDefinition))
            {
                Assert.NotNull(app.Context.Services.GetService(descriptor.ServiceType));
            }
        }

        [Fact]
        public void StartShowsTheSignInForm()
        {
            using var app = new TestApp();

            var start = app.Context.Render<Start>();

            Assert.NotNull(start.Find("input#username"));
            // The password field must be masked.
            Assert.Equal("password", start.Find("input#password").GetAttribute("type"));
            Assert.NotNull(start.Find("#btnSignIn"));
        }
    }
}
