/*
 * Drives the moon-sign details form and the city popup, with the in-process server from
 * ServerFixture answering the city lookups. The expected sign for the birth date comes from the
 * same planet calculation the horoscope tests use, at 05:30 with the same coordinates. The saved
 * user is read back from the SQLite store. The last test points the service address at a port with
 * no listener and puts the old address back afterwards.
 */
using System;
using System.Linq;
using AstrobixDat;
using Calculator202x;
using Xamarin.Forms;
using Xunit;

namespace DailyHoroscopeMobile.Tests
{
    public class MoonSignFormTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Command text for the button on the first page that opens the details form.
        /// </summary>
        const string DetailsButton = "tap Don't Know Your Moonsign? Click here";
        /// <summary>
        /// The single message shown when either the name or the city is missing.
        /// </summary>
        const string Refusal = "Please enter your name and choose your city.";

        [Fact]
        public void TheFormFindsTheSignFromTheBirthDateSavesTheUserAndShowsItsHoroscope()
        {
            using var session = new Session().Start();
            string sign = AstroManager.CalculatePlanets(new DateTime(1990, 6, 15, 5, 30, 0), 5.30, 77.13, Calculator.LongitudeEastWest.East, 28.37, Calculator.LatitudeNorthSouth.North, Calculator.AyanamshName.Lahiri).Sign.ToString();

            session.Do(DetailsButton, "type txtName Asha", "date dpDateOfBirth 1990-06-15", "tap Select your city");
            // Typing in the search box lists matches as "name | country" rows, and tapping one
            // shows it in brackets on the form.
            Assert.Contains("- Delhi | India", session.Do("type txtSearchBox Del"));
            Assert.Contains("[Delhi]", session.Do("tap Delhi"));
            string horoscope = session.Do("tap Submit");

            Assert.Contains("[ad] interstitial", session.Output);
            Assert.StartsWith("=== MainHoroscope ===", horoscope);
            // The sign image file name is the computed sign in lower case.
            Assert.Contains($"<SunSignImage: {sign.ToLower()}.png>", horoscope);
            var user = DependencyService.Get<ISQLite>().GetUser().Single();
            Assert.Equal(("Asha", "Delhi", sign), (user.Name, user.City, user.Sign));

            // A second start on the same folder with a different name and city still leaves a
            // single saved user, which now has the new name.
            session.Start().Do(DetailsButton, "type txtName Ravi", "tap Select your city", "type txtSearchBox lon", "tap London", "tap Submit");
            Assert.Equal("Ravi", DependencyService.Get<ISQLite>().GetUser().Single().Name);
        }

        [Fact]
        public void SubmittingWithoutANameOrACityStaysWithAMessage()
        {
            using var session = new Session().Start();

            string noCity = session.Do(DetailsButton, "type txtName Asha", "tap Submit");
            Assert.Contains(Refusal, noCity);

            // The name is set to a single space, so a blank name is refused even after a city has
            // been chosen.
            string noName = session.Do("type txtName  ", "tap Select your city", "type txtSearchBox Mum", "tap Mumbai", "tap Submit");
            Assert.StartsWith("=== UserDetailsPage ===", noName);
            Assert.Contains(Refusal, noName);
            // Neither refused submit saved a user.
            Assert.Empty(DependencyService.Get<ISQLite>().GetUser());
        }

        [Fact]
        public void TheCitySearchListsOnlyMatchingCities()
        {
            using var session = new Session().Start();
            session.Do(DetailsButton, "tap Select your city");

            string newCities = session.Do("type txtSearchBox new");
            Assert.Contains("- New Delhi | India", newCities);
            Assert.Contains("- New York | United States", newCities);
            // "Delhi" alone does not contain "new", and lower-case "new" matches "New", so the
            // search ignores case.
            Assert.DoesNotContain("- Delhi", newCities);

            // No row starting with a dash means the search found no matches.
            Assert.DoesNotContain("- ", session.Do("type txtSearchBox xyz"));
        }

        [Fact]
        public void TheCityPopupAsksTheServiceForTheTypedTextAndOpensTheDetailsWithTheChoice()
        {
            using var session = new Session().Start("PagePop", "India");

            // With "India" passed after the page name, "ne" lists New Delhi but neither Newark nor
            // Mumbai.
            string matches = session.Do("type EntryCity ne");
            Assert.Contains("- New Delhi", matches);
            Assert.DoesNotContain("- Newark", matches);
            Assert.DoesNotContain("- Mumbai", matches);

            string details = session.Do("tap New Delhi");
            Assert.StartsWith("=== UserDetailsPage ===", details);
            Assert.Contains("[New Delhi]", details);
        }

        [Fact]
        public void TheCityPopupStaysOpenWhenTheServiceCannotBeReached()
        {
            string service = Environment.GetEnvironmentVariable("HOROSCOPE_SERVICE_URL");
            // FreePort releases the port it found, so nothing listens there and the lookup cannot
            // connect.
            Environment.SetEnvironmentVariable("HOROSCOPE_SERVICE_URL", "http://127.0.0.1:" + Session.FreePort());
            try
            {
                using var session = new Session().Start("PagePop", "India");
                Assert.StartsWith("=== PagePop ===", session.Do("type EntryCity ne"));
            }
            finally
            {
                // Restored so that later tests in the class reach the fixture's server again.
                Environment.SetEnvironmentVariable("HOROSCOPE_SERVICE_URL", service);
            }
        }
    }
}
