using System;

namespace DailyHoroscopeMobile.Constants
{
    public static class AppConstants
    {
        /// <summary>
        /// The account and city service. HOROSCOPE_SERVICE_URL points the app at another one.
        /// </summary>
        public static string ServiceUrl => Environment.GetEnvironmentVariable("HOROSCOPE_SERVICE_URL") ?? "https://horoscope-service.example";
    }
}
