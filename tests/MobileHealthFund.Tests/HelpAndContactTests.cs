/*
 * Checks the help, contact, terms and appointment-booking pages for a signed-in member, and the
 * terms dialog opened from the start page. Content that appears after the first render is read
 * through WaitForAssertion with a ten-second limit. Booking links are checked only as recorded
 * open calls on bUnit's JS interop. The dialog test hands the injected modal service to
 * UserDialogs before rendering, so the start page's link shows its modal inside the
 * CascadingBlazoredModal host.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Bunit;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Pages;
using MobileHealthFund.Web.Pages.Appointments;
using MobileHealthFund.Web.Pages.ContactUs;
using MobileHealthFund.Web.Pages.Help;
using MobileHealthFund.Web.Pages.TermsAndConditions;
using MobileHealthFund.Web.Services;
using Xunit;
using R = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Tests
{
    public class HelpAndContactTests
    {
        [Fact]
        public async Task AMemberOpensHelpContactUsTheTermsAndBooksAnAppointment()
        {
            using var app = new TestApp();
            await app.SignIn("10000001", "Sunshine#2026", 101);

            var help = app.Context.Render<HelpPage>();
            help.WaitForAssertion(() => Assert.Contains("How do I make a claim?", help.Markup), TimeSpan.FromSeconds(10));
            // The help entry's See more link is matched on both its target and its text.
            Assert.Contains(help.FindAll("a"), link => link.GetAttribute("href") == "https://www.example-healthfund.com.au/help/rebate" && link.TextContent == "See more");

            var contact = app.Context.Render<ContactUsPage>();
            // The mail link carries the membership ID in its subject, so it depends on the
            // signed-in membership.
            contact.WaitForAssertion(() => Assert.Contains(contact.FindAll("a"), link =>
                link.GetAttribute("href") == "mailto:members@example-healthfund.com.au?subject=General Enquiry - Membership ID 10000001"), TimeSpan.FromSeconds(10));
            Assert.Contains("tel:1300 000 000", contact.Markup);

            Assert.Contains("These terms and conditions apply", app.Context.Render<TermsAndConditionsAltPage>().Markup);

            var menuViewModel = app.Get<MenuViewModel>();
            // Initialize runs before the render so that the menu's items exist when the component
            // is built.
            await menuViewModel.Initialize();
            var menu = app.Context.Render<Menu>(parameters => parameters.Add(p => p.ViewModel, menuViewModel));
            Assert.Equal(R.BookAnAppointmentTitle, menu.Find("#main-menu__book-an-appointment-button-title").TextContent.Trim());
            menu.Find("#main-menu__book-an-appointment-button").Click();
            // The menu button navigates to the booking route, and the page is then rendered
            // separately.
            menu.WaitForAssertion(() => Assert.EndsWith("/appointments/bookanappointment", app.Get<NavigationManager>().Uri), TimeSpan.FromSeconds(10));
            var booking = app.Context.Render<BookAnAppointment>();
            // Answering yes makes the first open call, whose first argument is the booking link.
            booking.WaitForAssertion(() => booking.Find("#third-party-claim_yes").Click(), TimeSpan.FromSeconds(10));
            booking.WaitForAssertion(() => Assert.Equal("https://www.example-healthfund.com.au/book/dental",
                app.Context.JSInterop.VerifyInvoke("open").Arguments[0]), TimeSpan.FromSeconds(10));
            booking.Find("#third-party-claim_no").Click();
            // Answering no makes a second open call. VerifyInvoke with a count of 2 returns both
            // calls, and index 1 is the later one.
            booking.WaitForAssertion(() => Assert.Equal("https://www.example-healthfund.com.au/book/optical",
                app.Context.JSInterop.VerifyInvoke("open", 2)[1].Arguments[0]), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void TheTermsDialogOpensFromTheStartPageAndCloses()
        {
            using var app = new TestApp();
            // ModalService is static, so a test that shows a dialog sets it from its own app
            // before rendering.
            UserDialogs.ModalService = app.Get<IModalService>();
            var host = app.Context.Render<CascadingBlazoredModal>(parameters => parameters.AddChildContent<Start>());

            host.Find("#linkTermsAndConditions").Click();

            var dialog = host.WaitForElement(".blazored-modal");
            Assert.Contains("Terms and conditions", dialog.TextContent);
            Assert.Contains("These terms and conditions apply", dialog.TextContent);
            host.Find(".blazored-modal-close").Click();
            // Closing removes the modal element from the markup instead of hiding it.
            host.WaitForAssertion(() => Assert.Empty(host.FindAll(".blazored-modal")));
        }
    }
}
