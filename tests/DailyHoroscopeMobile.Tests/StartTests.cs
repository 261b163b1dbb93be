/*
 * Checks the first screen after a start: the SelectRashi page with every sign and the details
 * link, and the nine menu rows in order.
 */
using System.Linq;
using Xunit;

namespace DailyHoroscopeMobile.Tests
{
    public class StartTests
    {
        static readonly string[] Signs = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };

        [Fact]
        public void StartShowsSelectRashiAndTheMenuListsItsNineRows()
        {
            using var session = new Session().Start();

            string screen = session.Screen;
            Assert.StartsWith("=== SelectRashi ===", screen);
            Assert.Contains("Select Rashi", screen);
            Assert.All(Signs, sign => Assert.Contains($"({sign})", screen));
            Assert.Contains("[Don't Know Your Moonsign? Click here]", screen);

            // Menu rows are the lines that start with "- ". The prefix is cut off and the rest is
            // trimmed, so the array holds just the row titles in screen order.
            string[] rows = session.Do("menu").Split('\n').Where(line => line.StartsWith("- ")).Select(line => line.Substring(2).Trim()).ToArray();
            Assert.Equal(new[] { "Home", "Change Rashi", "Rate Us", "Send Feedback", "Other Apps", "Obralin Website", "Youtube Page", "Facebook Page", "Share Application" }, rows);
        }
    }
}
