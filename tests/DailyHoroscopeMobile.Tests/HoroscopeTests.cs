/*
 * Checks the daily reading screens against an independent Moon calculation and unit-checks the
 * helpers behind them. MoonAt computes the sidereal Moon with the Lahiri ayanamsa at 05:30 on a
 * date for fixed coordinates, and AssertMoonShown compares the sign and degree on a screen with
 * it. The UI tests step dates with Next day and Previous day on each tab. The other tests set the
 * static DailyHoroscope fields directly and call the helpers, so they depend on the assembly-wide
 * setting that disables parallel tests, since those fields are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AstrobixDat;
using Calculator202x;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.ViewModels;
using HoroCalc202x;
using Xunit;
using static DailyHoroscopeMobile.Models.Global;

namespace DailyHoroscopeMobile.Tests
{
    public class HoroscopeTests
    {
        /// <summary>
        /// date.Date drops any time of day, so every call for one date uses the same instant. 77.13
        /// is passed as an east longitude and 28.37 as a north latitude.
        /// </summary>
        static BasicAstro MoonAt(DateTime date) => AstroManager.CalculatePlanets(date.Date.AddHours(5.5), 5.30, 77.13, Calculator.LongitudeEastWest.East, 28.37, Calculator.LatitudeNorthSouth.North, Calculator.AyanamshName.Lahiri);

        static string Day(DateTime date) => date.ToString("dd MMMM yyyy");

        /// <summary>The Moon's place on the screen against its sidereal longitude that day at 05:30 India time.</summary>
        static void AssertMoonShown(string screen, DateTime date)
        {
            BasicAstro moon = MoonAt(date);
            // Multiline lets ^ and $ match a single line of the screen: a sign, an optional "at",
            // whole degrees with a degree sign, then minutes with a prime. The minutes are
            // captured but not checked.
            Match shown = Regex.Match(screen, @"^(\w+) (?:at )?(\d+)° (\d+)'$", RegexOptions.Multiline);
            Assert.True(shown.Success, screen);
            Assert.Equal(moon.Sign.ToString(), shown.Groups[1].Value);
            // The degree within the sign is the longitude mod 30, and either its floor or its
            // ceiling passes, so a shown value that was cut or rounded is accepted. For example,
            // 53.2 gives 23.2, so 23 or 24 passes.
            Assert.InRange(int.Parse(shown.Groups[2].Value), Math.Floor(moon.GetPlanetPos(CalcManager.PlanetEnu.Moon) % 30), Math.Ceiling(moon.GetPlanetPos(CalcManager.PlanetEnu.Moon) % 30));
        }

        [Theory]
        [InlineData(2000, 1, 1, 193.4, "Libra")]
        [InlineData(1990, 6, 15, 315.0, "Aquarius")]
        [InlineData(1995, 8, 20, 53.2, "Taurus")]
        [InlineData(2026, 12, 13, 279.7, "Capricorn")]
        public void MoonLongitudeAgreesWithTheEphemeris(int year, int month, int day, double longitude, string sign)
        {
            BasicAstro moon = MoonAt(new DateTime(year, month, day));
            // Allows a tenth of a degree either side of the listed longitude.
            Assert.InRange(moon.GetPlanetPos(CalcManager.PlanetEnu.Moon), longitude - 0.1, longitude + 0.1);
            Assert.Equal(sign, moon.Sign.ToString());
        }

        [Fact]
        public void TappingASignShowsTheAdThenTodaysHoroscope()
        {
            using var session = new Session().Start();

            string screen = session.Do("tap Leo");

            // Tapping a sign first shows an interstitial ad, which prints to the captured output.
            Assert.Contains("[ad] interstitial", session.Output);
            Assert.Contains("tabs: [Horoscope] Finance Travel", screen);
            Assert.Contains(Day(DateTime.Today), screen);
            Assert.Contains("<SunSignImage: leo.png>", screen);
            Assert.Matches(@"Lucky Number\n:\n[1-9]\n", screen);
            AssertMoonShown(screen, DateTime.Today);
            // The test only requires that whatever reading the view model builds appears, so it
            // does not fix the text.
            Assert.Contains(new RashifalviewModel().StringValue, screen);
        }

        [Theory]
        [InlineData("Horoscope", "MainHoroscope", "NextDayData")]
        [InlineData("Finance", "FinanceHoroscope", "NextdayFinance")]
        [InlineData("Travel", "TravelHoroscope", "NextdayTravel")]
        public void NextAndPreviousDayStepTheDateOfEachTab(string tab, string todayPage, string laterPage)
        {
            using var session = new Session().Start();
            session.Do("tap Taurus", "tab " + tab);

            // Leaving today switches to the tab's later-day page.
            string tomorrow = session.Do("tap Next day");
            Assert.StartsWith($"=== {laterPage} ===", tomorrow);
            Assert.Contains(Day(DateTime.Today.AddDays(1)), tomorrow);
            AssertMoonShown(tomorrow, DateTime.Today.AddDays(1));

            string dayAfter = session.Do("tap Next day");
            Assert.Contains(Day(DateTime.Today.AddDays(2)), dayAfter);

            string back = session.Do("tap Previous day");
            Assert.StartsWith($"=== {laterPage} ===", back);
            Assert.Contains(Day(DateTime.Today.AddDays(1)), back);

            // Only a step that lands back on today returns to the tab's today page.
            string today = session.Do("tap Previous day");
            Assert.StartsWith($"=== {todayPage} ===", today);
            Assert.Contains(Day(DateTime.Today), today);
            AssertMoonShown(today, DateTime.Today);
        }

        [Fact]
        public void NextDayFromAnEarlierDayStaysOnTheMainPage()
        {
            using var session = new Session().Start();
            session.Do("tap Taurus");
            // Moving the shared date back a day makes Next day land on today, which must show the
            // main page rather than the next-day page.
            DailyHoroscope.DateTimeNow = DateTime.Today.AddDays(-1);

            string today = session.Do("tap Next day");

            Assert.StartsWith("=== MainHoroscope ===", today);
            Assert.Contains(Day(DateTime.Today), today);
        }

        [Fact]
        public void TheFinanceTabShowsItsOwnDayWhenTheHoroscopeTabHasMovedOn()
        {
            using var session = new Session().Start();
            // Horoscope is moved to tomorrow, then Finance is moved to tomorrow separately.
            session.Do("tap Aries", "tap Next day", "tab Finance", "tap Next day");

            string financeToday = session.Do("tap Previous day");

            Assert.Contains(Day(DateTime.Today), financeToday);
            AssertMoonShown(financeToday, DateTime.Today);
        }

        [Fact]
        public void TheMoonsDegreeIsSplitFromItsSign()
        {
            // The helpers work through static DailyHoroscope fields, so each step reads what the
            // step before it set.
            var data = GetDatafunctions.Instance;
            DailyHoroscope.CurrentSign = "SAGITTARIUS";
            // Sagittarius starts at 240 degrees, so 247.30 leaves 7.30 within the sign.
            data.getdegree(247.30);
            Assert.Equal(7.30, DailyHoroscope.MoonPosition, 6);

            DailyHoroscope.CurrentSign = "Unknown";
            // An unrecognised sign leaves MoonPosition unchanged at 7.30.
            data.getdegree(100);
            Assert.Equal(7.30, DailyHoroscope.MoonPosition, 6);

            DailyHoroscope.MoonPosition = 12.45;
            // 12.45 gives minutes "45", and a whole 12 gives "0".
            data.convertdegreeinminutes();
            Assert.Equal("45", DailyHoroscope.Minutes);
            DailyHoroscope.MoonPosition = 12;
            data.convertdegreeinminutes();
            Assert.Equal("0", DailyHoroscope.Minutes);

            // The birth Moon at 53.16 lies in Taurus, whatever sign the Moon is in today.
            DailyHoroscope.CurrentSign = "Capricorn";
            // 53.16 minus Taurus's start at 30 is 23.16, which is stored as 23 degrees and minutes
            // "16", while CurrentSign keeps today's sign.
            data.GetUserData(new DateTime(1995, 8, 20));
            Assert.Equal(("Taurus", 23.0, "16", "Capricorn"), (DailyHoroscope.UserSign, DailyHoroscope.MoonPosition, DailyHoroscope.Minutes, DailyHoroscope.CurrentSign));
        }

        [Theory]
        [InlineData("Leo", "LEO", 1)]
        [InlineData("Cancer", "LEO", 12)]
        public void TheReadingIsTheHouseOfTheMoonsSignCountedFromTheUsersSign(string moonSign, string userSign, int house)
        {
            DailyHoroscope.CurrentSign = moonSign;
            DailyHoroscope.UserSign = userSign;
            // Reversed so that the reading must be found by its House number, not its list
            // position. Counted from Leo, Cancer is the 12th sign and Leo the 1st. "LEO" matching
            // "Leo" shows the sign names compare without regard to case.
            var readings = Enumerable.Range(1, 12).Select(h => new DataModel { House = h, Prediction = "house " + h }).Reverse().ToList();

            Assert.Equal("house " + house, RashifalviewModel.ReadingForHouse(readings));
        }

        [Fact]
        public void TheLuckyNumberAddsTheSignsNumberToTheDatesDigits()
        {
            // Leo is 1; 13/12/2026 adds up to 17; 18 reduces to 9.
            Assert.Equal("9", Getluckynumber.GetLuckyNum("Leo", new DateTime(2026, 12, 13)));
        }
    }
}
