/*
 * Holds state that the whole app shares. The DailyHoroscope fields carry the day, the signs and
 * the lucky values from the calculation to the reading pages. SQLiteConnection must be assigned
 * before the version helpers and the Applike and AppUpdate models use it. GetDatabaseVersion
 * reports 0 until UpgradeDB has recorded 1.0, so comparing the two tells whether the upgrade is
 * still due.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DailyHoroscopeMobile.Interfaces;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xamarin.Forms;

namespace DailyHoroscopeMobile.Models
{
    /// <summary>
    /// State and helpers shared by the whole app: the day being shown, the database connection and
    /// the signed-in user.
    /// </summary>
    public static class Global
    {
        public static class DailyHoroscope
        {
            public static string DayName;
            public static DateTime DateTimeNow;
            public static DateTime Financedate;
            public static DateTime Traveldate;
            /// <summary>
            /// Upper-cased by UserDetailsPageViewModel after the sign is found.
            /// </summary>
            public static string UserSign;
            /// <summary>
            /// ReadingForHouse compares this with UserSign to choose the house.
            /// </summary>
            public static string CurrentSign;
            public static double MoonPosition;
            public static string Minutes;
            public static string LuckyNumber;
            public static string Tatwa;
            /// <summary>
            /// Supplies the details form's starting city through UserDetailsPageViewModel's
            /// parameterless constructor.
            /// </summary>
            public static string City;
        }

        public class DatabaseVersion
        {
            [PrimaryKey]
            public int Id { get; set; }
            public double Version { get; set; }
        }

        public static SQLiteConnection SQLiteConnection { get; set; }

        public static LoginModel LoginModel { get; set; }

        /// <summary>0 for a database that has no version yet.</summary>
        public static double GetDatabaseVersion()
        {
            // GetTableInfo returns no columns for a table that does not exist. A database from
            // before version 1.0 therefore gives 0 rather than a query error.
            if (SQLiteConnection.GetTableInfo(nameof(DatabaseVersion)).Count == 0)
                return 0;
            return SQLiteConnection.Table<DatabaseVersion>().FirstOrDefault()?.Version ?? 0;
        }

        /// <summary>Makes the tables of version 1.0 with their first rows and records 1.0.</summary>
        public static void UpgradeDB()
        {
            // Either all three tables and their rows are made, or none are.
            SQLiteConnection.RunInTransaction(() =>
            {
                SQLiteConnection.CreateTable<ApplikeModel.Applike>();
                SQLiteConnection.CreateTable<AppUpdateModel.AppUpdate>();
                SQLiteConnection.CreateTable<DatabaseVersion>();
                // InsertOrReplace on the default Id of 1 keeps each of these tables at one row
                // even if this runs again. Running it again also resets LikeCount to 0 and
                // IsNeverShow to false.
                SQLiteConnection.InsertOrReplace(new ApplikeModel.Applike());
                SQLiteConnection.InsertOrReplace(new AppUpdateModel.AppUpdate());
                SQLiteConnection.InsertOrReplace(new DatabaseVersion { Id = 1, Version = 1.0 });
            });
        }

        /// <summary>Closes every popup that is open.</summary>
        public static void ClosePopup()
        {
            // The task is not awaited, so this returns before the popups have closed.
            PopupNavigation.Instance.PopAllAsync();
        }

        public static Task LoadAd()
        {
            // The returned task is already complete, so awaiting LoadAd does not wait for the ad
            // to show.
            DependencyService.Get<IAdInterstitial>().ShowAd();
            return Task.CompletedTask;
        }

        public static bool IsValidEmail(string email)
        {
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
