// Stand-in for the astrology library that the app imports (AstrobixDat, Calculator202x, HoroCalc202x;
// not to be had): the Moon's sidereal position from the main periodic terms of a published lunar series
// (Meeus, Astronomical Algorithms, chapter 47) less the Lahiri ayanamsa, and the sign tables.
using System;
using Calculator202x;
using HoroCalc202x;

namespace AstrobixDat
{
    public enum ZodiacSign
    {
        Aries, Taurus, Gemini, Cancer, Leo, Virgo, Libra, Scorpio, Sagittarius, Capricorn, Aquarius, Pisces
    }

    public static class AstroManager
    {
        // The number of each sign's ruling planet: Sun 1, Moon 2, Jupiter 3, Mercury 5, Venus 6, Saturn 8, Mars 9.
        static readonly int[] RulerNumbers = { 9, 6, 5, 2, 1, 5, 6, 9, 3, 8, 8, 3 };
        static readonly string[] Elements = { "Fire", "Earth", "Air", "Water" };
        // The colour of each weekday's planet, Sunday first.
        static readonly string[] DayColours = { "Orange", "White", "Red", "Green", "Yellow", "Pink", "Blue" };

        /// <summary>
        /// localTime is the clock time at the place; zone is hours.minutes east of UTC (5.30 is UTC+5:30).
        /// The place does not change the Moon's geocentric position.
        /// </summary>
        public static BasicAstro CalculatePlanets(DateTime localTime, double zone, double longitude, Calculator.LongitudeEastWest eastWest,
            double latitude, Calculator.LatitudeNorthSouth northSouth, Calculator.AyanamshName ayanamsa)
        {
            double hours = Math.Truncate(zone);
            double offset = hours + (zone - hours) * 100 / 60;
            DateTime universalTime = localTime.AddHours(-offset);
            double t = (universalTime - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays / 36525;
            return new BasicAstro(Normalize(Moon.Longitude(t) - LahiriAyanamsa(t)));
        }

        /// <summary>Lahiri: 23°15'00.658" on 1956-03-21 less nutation, carried by the general precession in longitude.</summary>
        static double LahiriAyanamsa(double t)
        {
            const double t0 = (2435553.5 - 2451545.0) / 36525;
            return 23.245524743 + (5029.0966 * (t - t0) + 1.11113 * (t * t - t0 * t0)) / 3600;
        }

        internal static double Normalize(double degrees) => ((degrees % 360) + 360) % 360;

        static ZodiacSign Parse(string sign) => (ZodiacSign)Enum.Parse(typeof(ZodiacSign), sign, true);

        public static string GetRashiNum(string sign) => RulerNumbers[(int)Parse(sign)].ToString();

        public static string GetSignElem(string sign) => Elements[(int)Parse(sign) % 4];

        public static string GetLuck() => DayColours[(int)DateTime.Now.DayOfWeek];
    }

    public class BasicAstro
    {
        readonly double moon;

        public BasicAstro(double moonLongitude)
        {
            moon = moonLongitude;
        }

        /// <summary>The sign that the Moon stands in.</summary>
        public ZodiacSign Sign => (ZodiacSign)(int)(moon / 30);

        /// <summary>Sidereal longitude in degrees, 0 to 360.</summary>
        public double GetPlanetPos(CalcManager.PlanetEnu planet) => moon;
    }

    static class Moon
    {
        // Multiples of D, M, M', F and the sine coefficient in millionths of a degree (Meeus table 47.A).
        static readonly int[,] Terms =
        {
            { 0, 0, 1, 0, 6288774 }, { 2, 0, -1, 0, 1274027 }, { 2, 0, 0, 0, 658314 }, { 0, 0, 2, 0, 213618 },
            { 0, 1, 0, 0, -185116 }, { 0, 0, 0, 2, -114332 }, { 2, 0, -2, 0, 58793 }, { 2, -1, -1, 0, 57066 },
            { 2, 0, 1, 0, 53322 }, { 2, -1, 0, 0, 45758 }, { 0, 1, -1, 0, -40923 }, { 1, 0, 0, 0, -34720 },
            { 0, 1, 1, 0, -30383 }, { 2, 0, 0, -2, 15327 }, { 0, 0, 1, 2, -12528 }, { 0, 0, 1, -2, 10980 },
            { 4, 0, -1, 0, 10675 }, { 0, 0, 3, 0, 10034 }, { 4, 0, -2, 0, 8548 }, { 2, 1, -1, 0, -7888 },
            { 2, 1, 0, 0, -6766 }, { 1, 0, -1, 0, -5163 }, { 1, 1, 0, 0, 4987 }, { 2, -1, 1, 0, 4036 },
            { 2, 0, 2, 0, 3994 }, { 4, 0, 0, 0, 3861 }, { 2, 0, -3, 0, 3665 }, { 0, 1, -2, 0, -2689 },
            { 2, 0, -1, 2, -2602 }, { 2, -1, -2, 0, 2390 }, { 1, 0, 1, 0, -2348 }, { 2, -2, 0, 0, 2236 },
            { 0, 1, 2, 0, -2120 }, { 0, 2, 0, 0, -2069 },
        };

        /// <summary>The Moon's mean-equinox geocentric ecliptic longitude; t in Julian centuries from J2000.</summary>
        public static double Longitude(double t)
        {
            double l = 218.3164477 + 481267.88123421 * t - 0.0015786 * t * t;
            double d = Rad(297.8501921 + 445267.1114034 * t - 0.0018819 * t * t);
            double m = Rad(357.5291092 + 35999.0502909 * t - 0.0001536 * t * t);
            double mp = Rad(134.9633964 + 477198.8675055 * t + 0.0087414 * t * t);
            double f = Rad(93.2720950 + 483202.0175233 * t - 0.0036539 * t * t);
            double e = 1 - 0.002516 * t - 0.0000074 * t * t;
            double sum = 3958 * Math.Sin(Rad(119.75 + 131.849 * t)) + 1962 * Math.Sin(Rad(l) - f) + 318 * Math.Sin(Rad(53.09 + 479264.290 * t));
            for (int i = 0; i < Terms.GetLength(0); i++)
            {
                double arg = Terms[i, 0] * d + Terms[i, 1] * m + Terms[i, 2] * mp + Terms[i, 3] * f;
                sum += Terms[i, 4] * Math.Pow(e, Math.Abs(Terms[i, 1])) * Math.Sin(arg);
            }
            return AstroManager.Normalize(l + sum / 1000000);
        }

        static double Rad(double degrees) => degrees * Math.PI / 180;
    }
}

namespace Calculator202x
{
    public class Calculator
    {
        public enum LongitudeEastWest { East, West }

        public enum LatitudeNorthSouth { North, South }

        public enum AyanamshName { Lahiri }
    }
}

namespace HoroCalc202x
{
    public class CalcManager
    {
        public enum PlanetEnu { Moon }
    }
}
