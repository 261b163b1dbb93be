using System;
using System.Linq;
using AstrobixDat;

namespace DailyHoroscopeMobile.Function_Classes
{
    public static class Getluckynumber
    {
        /// <summary>
        /// The sign's number and the digits of the date added up and reduced to one digit, 1 to 9.
        /// </summary>
        public static string GetLuckyNum(string sign, DateTime date)
        {
            int sum = int.Parse(AstroManager.GetRashiNum(sign)) + date.ToString("ddMMyyyy").Sum(digit => digit - '0');
            return (1 + (sum - 1) % 9).ToString();
        }
    }
}
