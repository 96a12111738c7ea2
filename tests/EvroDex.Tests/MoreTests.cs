/*
 * Drives the more tab of the shared app and checks which dialog, other app or page each row leads
 * to. Every test first selects tab 2. Rows 1 to 3 are the phone, mail and imprint entries, and
 * each test returns to the root screen so the next one starts there.
 */
using Host;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The more tab: contact by phone or e-mail, the imprint, the app version.
    /// </summary>
    public class MoreTests
    {
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        [Fact]
        public void PhoneRowCallsTheSupportNumberAfterConfirmation()
        {
            // Tab 2 is the more tab, and row 1 asks for confirmation before any call.
            Phone.Do("tab 2");
            Assert.Contains("-- dialog \"Call\"", Phone.Do("row MoreView_MvxRecyclerView 1"));

            // Confirming hands a percent-encoded tel URI to the dialer, and the returned screen
            // text is only that hand-off.
            Assert.Equal("== another app: dialer tel:%2B49%2030%201234567 (back returns)\n", Phone.Do("button Call"));
            Assert.Contains("== RootView", Phone.Do("back"));
        }

        [Fact]
        public void DecliningTheCallConfirmationDialsNothing()
        {
            Phone.Do("tab 2");
            Phone.Do("row MoreView_MvxRecyclerView 1");

            // Cancel closes the dialog and leaves the root screen with no dialog over it.
            string screen = Phone.Do("button Cancel");
            Assert.StartsWith("== RootView", screen);
            Assert.DoesNotContain("-- dialog", screen);
        }

        [Fact]
        public void MailRowOpensTheComposerForTheSupportAddressAndCompletesOnReturn()
        {
            Phone.Do("tab 2");
            for (int send = 0; send < 2; send++)
            {
                // A second mail while the first is still pending would throw: the composer's result completes it.
                Assert.Contains("-- dialog \"E-mail\"", Phone.Do("row MoreView_MvxRecyclerView 2"));
                Assert.Contains("share sheet \"Send e-mail\" for send text/html, email \"support@sensor-vendor.example\"", Phone.Do("button Write e-mail"));
                Assert.Contains("== RootView", Phone.Do("back"));
            }
        }

        [Fact]
        public void ImprintRowShowsTheImprintPageAndHandsMailAndPhoneLinksToOtherApps()
        {
            Phone.Do("tab 2");
            string imprint = Phone.Do("row MoreView_MvxRecyclerView 3");
            Assert.StartsWith("== ImprintView \"Imprint\"  [up]", imprint);
            Assert.Contains("webview: WebView url https://www.sensor-vendor.example/contact-2/", imprint);

            // A mailto link in the page goes to the mail app, and a tel link goes to the dialer as
            // written. Back after each one returns to the imprint page at the same URL.
            Assert.Contains("e-mail mailto:info@sensor-vendor.example", Phone.Do("link mailto:info@sensor-vendor.example"));
            Phone.Do("back");
            Assert.Contains("dialer tel:+4930123", Phone.Do("link tel:+4930123"));
            Assert.Contains("url https://www.sensor-vendor.example/contact-2/", Phone.Do("back"));

            // Up, unlike back, leaves the imprint page itself.
            Assert.Contains("== RootView", Phone.Do("up"));
        }
    }
}
