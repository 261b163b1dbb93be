using System;
using System.Collections.Generic;
using System.Linq;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.ViewModel;
using Xamarin.Forms;
using static DailyHoroscopeMobile.Models.Global;

namespace DailyHoroscopeMobile.ViewModels
{
    public class RashifalviewModel : BaseViewModel
    {
        static readonly string[] Signs = { "ARIES", "TAURUS", "GEMINI", "CANCER", "LEO", "VIRGO", "LIBRA", "SCORPIO", "SAGITTARIUS", "CAPRICORN", "AQUARIUS", "PISCES" };

        public string StringValue { get; } = ReadingForHouse(DependencyService.Get<ISQLite>().Rashifal());

        /// <summary>
        /// The reading for the house that the Moon's sign makes counted from the user's sign, which
        /// is house 1.
        /// </summary>
        public static string ReadingForHouse(List<DataModel> readings)
        {
            int house = (Array.IndexOf(Signs, DailyHoroscope.CurrentSign.ToUpper()) - Array.IndexOf(Signs, DailyHoroscope.UserSign.ToUpper()) + 12) % 12 + 1;
            return readings.First(reading => reading.House == house).Prediction;
        }
    }
}
