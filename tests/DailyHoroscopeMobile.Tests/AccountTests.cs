/*
 * Drives the login and sign-up forms through Session against the in-process server that
 * ServerFixture starts and points HOROSCOPE_SERVICE_URL at. Each test makes a fresh address with
 * NewAddress and signs up through SignUp. It then checks what the screen says after each step.
 * Links the server sends are read back from Session.Output, which captures everything written to
 * the console. The offline test changes static Connectivity settings that every later test would
 * see, so it puts them back in a finally block.
 */
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using DailyHoroscopeMobile.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace DailyHoroscopeMobile.Tests
{
    public class AccountTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Shared by every test in the class. The counter plus a GUID keeps addresses unique, so
        /// sign-ups never collide on the server, which lives as long as the class fixture.
        /// </summary>
        static int accounts;

        static string NewAddress() => $"user{++accounts}-{System.Guid.NewGuid():N}@example.com";

        /// <summary>
        /// Leaves the session on the alert that follows Continue, so callers tap Ok before doing
        /// anything else.
        /// </summary>
        static Session SignUp(string email, string password = "secret1")
        {
            var session = new Session().Start("Login");
            session.Do("tab Sign Up", "type txtName Asha", "type txtEmail " + email, "type txtPassword " + password, "tap Continue");
            return session;
        }

        /// <summary>
        /// Returns the screen after Log In, which holds the alert when the sign-in is refused.
        /// </summary>
        static string SignIn(Session session, string email, string password)
        {
            return session.Do("tab Sign In", "type txtEmail " + email, "type txtPassword " + password, "tap Log In");
        }

        [Fact]
        public void SignUpSendsAVerificationLinkAndSignInAfterItSavesTheLogin()
        {
            string email = NewAddress();
            using var session = SignUp(email);
            Assert.Contains("We have sent you an email to validate your Email ID", session.Screen);
            // The server prints each verification link as it sends it, and group 1 is the URL
            // after the colon.
            string link = Regex.Match(session.Output, $@"\[server\] verification link for {Regex.Escape(email)}: (\S+)").Groups[1].Value;

            session.Do("tap Ok");
            // Before the link is fetched, the account exists but is refused as unverified.
            Assert.Contains("Your account is not verified", SignIn(session, email, "secret1"));
            // The link is fetched synchronously, so the account is verified before the next
            // sign-in runs.
            new HttpClient().Send(new HttpRequestMessage(HttpMethod.Get, link));
            session.Do("tap Ok");
            string screen = SignIn(session, email, "secret1");

            Assert.StartsWith("=== SelectRashi ===", screen);
            // A successful sign-in stores the login in the SQLite store that DependencyService
            // returns.
            LoginModel login = DependencyService.Get<ISQLite>().GetUserLoginInfo();
            Assert.Equal((email, true), (login.EmailId, login.Active));
        }

        [Fact]
        public void WrongPasswordUnknownAddressAndTakenAddressAreRefused()
        {
            string email = NewAddress();
            using var session = SignUp(email);

            // Ok dismisses the verification alert, and Continue resubmits the same filled form, so
            // the same address is sent a second time.
            Assert.Contains("Someone's already using that email.", session.Do("tap Ok", "tap Continue"));
            session.Do("tap Ok");
            Assert.Contains("The password is not valid", SignIn(session, email, "wrong"));
            // The second address is fresh and was never signed up.
            Assert.Contains("This Email id is not associated with a Stellara account.", SignIn(session, NewAddress(), "secret1"));
        }

        [Fact]
        public void ForgotPasswordSendsAResetLinkToAKnownAddressOnly()
        {
            string email = NewAddress();
            using var session = SignUp(email);
            session.Do("tap Ok", "tab Sign In", "tap Forgot Password");

            string sent = session.Do("type txtEmail " + email, "tap Recover Password");
            Assert.StartsWith("=== AlertPopUp ===", sent);
            Assert.Contains("Success", sent);
            // The reset link points at the loopback server on whatever free port the fixture
            // picked.
            Assert.Matches($@"\[server\] password reset link for {Regex.Escape(email)}: http://127\.0\.0\.1:\d+/", session.Output);

            // A second request, for an address that was never signed up, is refused.
            string refused = session.Do("tap Ok", "tap Forgot Password", "type txtEmail " + NewAddress(), "tap Recover Password");
            Assert.Contains("This email id does not exist. Please sign up.", refused);
        }

        [Fact]
        public void TheFormsLabelABadAddressAnEmptyOneAndMissingFields()
        {
            using var session = new Session().Start("Login");

            // Each typed value is checked as it is entered. An incomplete address fails, an empty
            // entry asks for the address, and a valid address without a password is refused only
            // on Log In.
            Assert.Contains("Email address is not valid", session.Do("type txtEmail asha@"));
            Assert.Contains("Please enter your email address", session.Do("type txtEmail "));
            Assert.Contains("Please enter a password.", session.Do("type txtEmail asha@example.com", "tap Log In"));

            string signUp = session.Do("tab Sign Up", "type txtEmail asha@example.com", "type txtPassword secret1", "tap Continue");
            Assert.Contains("Please enter your name", signUp);
            // The missing name keeps the user on the Sign Up page.
            Assert.StartsWith("=== ContentPage: Sign Up ===", signUp);
        }

        [Fact]
        public void OfflineTheFormsSayThereIsNoNetwork()
        {
            using var session = new Session().Start("Login");
            // Both settings are static, so the forms see no access and no connection profiles.
            Connectivity.NetworkAccess = NetworkAccess.None;
            Connectivity.ConnectionProfiles = Enumerable.Empty<ConnectionProfile>();
            try
            {
                Assert.Contains("There is no network connection.", session.Do("type txtEmail asha@example.com", "type txtPassword secret1", "tap Log In"));
                Assert.Contains("There is no network connection.", session.Do("tap Ok", "tab Sign Up", "tap Continue"));
            }
            finally
            {
                // Restored in finally so that a failed assertion cannot leave later tests offline.
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                Connectivity.ConnectionProfiles = new[] { ConnectionProfile.WiFi };
            }
        }
    }
}
