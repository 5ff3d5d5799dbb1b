/*
 * Checks that a member's tax statements are listed by financial year, newest first, and that
 * downloading one saves a PDF through the saveAsFile JS call. It then checks that another person
 * has none.
 */
using System.Text;
using Bunit;
using MobileHealthFund.Web.Pages.TaxStatements;
using Xunit;

namespace MobileHealthFund.Tests
{
    public class TaxStatementsTests
    {
        [Fact]
        public async Task AMemberDownloadsTheTaxStatementOfTheYearTheyChoose()
        {
            using var app = new TestApp();
            await app.SignIn("20000002", "Harbour#2026", 201);

            var page = app.Context.Render<TaxStatementsPage>();
            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("a.download-button").Count), TimeSpan.FromSeconds(10));
            Assert.Contains("1 July 2025 to 30 June 2026", page.FindAll("a.download-button")[0].TextContent);
            Assert.Contains("1 July 2024 to 30 June 2025", page.FindAll("a.download-button")[1].TextContent);

            // Clicking inside WaitForAssertion retries the click until it stops throwing.
            page.WaitForAssertion(() => page.FindAll("a.download-button")[1].Click(), TimeSpan.FromSeconds(10));

            page.WaitForAssertion(() => app.Context.JSInterop.VerifyInvoke("saveAsFile"), TimeSpan.FromSeconds(10));
            var save = app.Context.JSInterop.VerifyInvoke("saveAsFile");
            Assert.Equal("TaxStatement2025.pdf", save.Arguments[0]);
            // The second argument is the file as base64; Latin1 maps each byte to one character,
            // so the PDF text can be searched.
            var pdf = Encoding.Latin1.GetString(Convert.FromBase64String((string)save.Arguments[1]));
            Assert.StartsWith("%PDF-", pdf);
            Assert.Contains("(1 July 2024 to 30 June 2025)", pdf);
            Assert.Contains("(Sam Nguyen)", pdf);
            Assert.Contains("$10,512.60", pdf);
            Assert.EndsWith("%%EOF\n", pdf);

            // Choosing 204 in the person select reloads the list, which then shows the empty
            // message.
            page.Find("select").Change("204");
            page.WaitForAssertion(() => Assert.Contains("You don't have any statements.", page.Markup), TimeSpan.FromSeconds(10));
        }
    }
}
