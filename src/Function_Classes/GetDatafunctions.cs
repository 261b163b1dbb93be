/*
 * Works out the Moon's place for a given day and writes the sign, the whole degree within that
 * sign and the minutes into shared DailyHoroscope state. GetUserData and GetCurrentRashidata each
 * ask AstroManager for the planets and round the Moon's longitude. getdegree then subtracts the
 * sign's starting degree, and convertdegreeinminutes takes the digits after the decimal point
 * before a final round to a whole degree. getdegree reads CurrentSign, so that field must hold the
 * intended sign before it runs. Outside code reaches the object only through Instance, because the
 * constructor is private.
 */
using System;
using System.Globalization;
using AstrobixDat;
using Calculator202x;
using static DailyHoroscopeMobile.Models.Global;
using HoroCalc202x;

namespace DailyHoroscopeMobile.Function_Classes
{
    public sealed class GetDatafunctions
    {
        GetDatafunctions()
        {
        }

        static GetDatafunctions instance;
        public static GetDatafunctions Instance
        {
            get
            {
                // The object is built on the first read, and every later read returns that same
                // object.
                if (instance == null)
                {
                    instance = new GetDatafunctions();
                }
                return instance;
            }

        }

        /// <summary>
        /// Results go only to shared DailyHoroscope state. Steps must run in this order: round to 2
        /// places, shift into the birth sign, round again, split off the minutes, then round to a
        /// whole degree.
        /// </summary>
        public void GetUserData(DateTime Dob)
        {
            // The time is fixed at 5:30 on the given day and the other arguments are constants, so
            // every time of day on one date gives the same result.
            var basicAstro = AstroManager.CalculatePlanets(new DateTime(Dob.Year, Dob.Month, Dob.Day, 5, 30, 0), 5.30, 77.13, Calculator.LongitudeEastWest.East, 28.37, Calculator.LatitudeNorthSouth.North, Calculator.AyanamshName.Lahiri);
            // getdegree only matches title-case or all-caps sign names, so any other form of this
            // string leaves MoonPosition unshifted.
            DailyHoroscope.UserSign = basicAstro.Sign.ToString();
            DailyHoroscope.MoonPosition = basicAstro.GetPlanetPos(CalcManager.PlanetEnu.Moon);

            DailyHoroscope.MoonPosition = Math.Round(DailyHoroscope.MoonPosition, 2);

            // getdegree shifts by the sign in CurrentSign, so it is set to the birth sign for the
            // call and put back after.
            string currentSign = DailyHoroscope.CurrentSign;
            DailyHoroscope.CurrentSign = DailyHoroscope.UserSign;
            getdegree(DailyHoroscope.MoonPosition);
            DailyHoroscope.CurrentSign = currentSign;

            // The subtraction can leave a long binary tail; rounding again keeps the minutes to
            // two digits.
            DailyHoroscope.MoonPosition = Math.Round(DailyHoroscope.MoonPosition, 2);

            // Example: a longitude of 45.678 rounds to 45.68, and Taurus subtracts 30 to give
            // 15.68. Minutes becomes "68" and the degree becomes 16.
            convertdegreeinminutes();

            // This must come after convertdegreeinminutes, or the fraction is gone. Math.Round
            // rounds halves to even, so 12.5 becomes 12.
            DailyHoroscope.MoonPosition = Math.Round(DailyHoroscope.MoonPosition);

        }


        /// <summary>
        /// The invariant culture keeps '.' as the separator on any device locale. The result is the
        /// raw decimal digits, so 15.5 gives "5".
        /// </summary>
        public void convertdegreeinminutes()
        {
            string[] getDegMin = DailyHoroscope.MoonPosition.ToString(CultureInfo.InvariantCulture).Split('.');
            try
            {
                    // A whole number such as "15" splits into one element, so this index throws
                    // and the catch sets Minutes to "0".
                    if (getDegMin[1] == null)
                    {
                        DailyHoroscope.Minutes = "0";
                    }
                    else
                    {
                        DailyHoroscope.Minutes = getDegMin[1];
                    }
            }
            catch (Exception)
            {
                DailyHoroscope.Minutes = "0";
            }
        }

        /// <summary>
        /// Subtracts 30 times the sign's place in the zodiac, from Aries 0 to Pisces 330, and
        /// writes the result to MoonPosition rather than returning it. Any unmatched sign returns
        /// without assigning, so MoonPosition keeps its old value.
        /// </summary>
        public void getdegree(double degree)
        {

            if (DailyHoroscope.CurrentSign == "Aries" || DailyHoroscope.CurrentSign == "ARIES")
            {
                DailyHoroscope.MoonPosition = degree - 0;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Taurus" || DailyHoroscope.CurrentSign == "TAURUS")
            {
                DailyHoroscope.MoonPosition = degree - 30;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Gemini" || DailyHoroscope.CurrentSign == "GEMINI")
            {
                DailyHoroscope.MoonPosition = degree - 60;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Cancer" || DailyHoroscope.CurrentSign == "CANCER")
            {
                DailyHoroscope.MoonPosition = degree - 90;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Leo" || DailyHoroscope.CurrentSign == "LEO")
            {
                DailyHoroscope.MoonPosition = degree - 120;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Virgo" || DailyHoroscope.CurrentSign == "VIRGO")
            {
                DailyHoroscope.MoonPosition = degree - 150;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Libra" || DailyHoroscope.CurrentSign == "LIBRA")
            {
                DailyHoroscope.MoonPosition = degree - 180;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Scorpio" || DailyHoroscope.CurrentSign == "SCORPIO")
            {
                DailyHoroscope.MoonPosition = degree - 210;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Sagittarius" || DailyHoroscope.CurrentSign == "SAGITTARIUS")
            {
                DailyHoroscope.MoonPosition = degree - 240;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Capricorn" || DailyHoroscope.CurrentSign == "CAPRICORN")
            {
                DailyHoroscope.MoonPosition = degree - 270;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Aquarius" || DailyHoroscope.CurrentSign == "AQUARIUS" || DailyHoroscope.CurrentSign == "AQUAEIUS")
            {
                DailyHoroscope.MoonPosition = degree - 300;
                return;
            }
            if (DailyHoroscope.CurrentSign == "Pisces" || DailyHoroscope.CurrentSign == "PISCES")
            {
                DailyHoroscope.MoonPosition = degree - 330;
                return;
            }
        }

        /// <summary>
        /// The calculated sign goes straight into CurrentSign, so getdegree needs no swap here.
        /// This overwrites the MoonPosition and Minutes written by GetUserData, so whichever method
        /// runs last decides the shared values.
        /// </summary>
        public void GetCurrentRashidata(DateTime date)
        {
            var basicAstro = AstroManager.CalculatePlanets(new DateTime(date.Year, date.Month, date.Day, 5, 30, 0), 5.30, 77.13, Calculator.LongitudeEastWest.East, 28.37, Calculator.LatitudeNorthSouth.North, Calculator.AyanamshName.Lahiri);
            DailyHoroscope.CurrentSign = basicAstro.Sign.ToString();
            DailyHoroscope.MoonPosition = basicAstro.GetPlanetPos(CalcManager.PlanetEnu.Moon);
            DailyHoroscope.MoonPosition = Math.Round(DailyHoroscope.MoonPosition, 2);
            getdegree(DailyHoroscope.MoonPosition);

            DailyHoroscope.MoonPosition = Math.Round(DailyHoroscope.MoonPosition, 2);

            convertdegreeinminutes();

            DailyHoroscope.MoonPosition = Math.Round(DailyHoroscope.MoonPosition);

        }



        public void GetLuckNumColor()
        {
            var LuckyColor = AstroManager.GetLuck();
            // Reads UserSign, so GetUserData has to have run first for this to reflect the birth
            // sign.
            DailyHoroscope.LuckyNumber = AstroManager.GetRashiNum(DailyHoroscope.UserSign);
        }
    }
}
