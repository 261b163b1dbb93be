using System;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.Views;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace DailyHoroscopeMobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // add code for create new file/db and Sqlite connection for entire app.
            DependencyService.Get<ISQLite>().GetConnectionWithCreateDatabase();

            // app main page set SideBar page.
            var nav = new NavigationPage(new SideBar());
            NavigationPage.SetHasNavigationBar(this, false);

            // This method create/check already table and then update table with like value and appupdate.
            Task t = CheckDbVersion();
            // The constructor does not wait for this, so the main page and global dates are set
            // while the database work is still running.
            t.SafeFireAndForget();

            MainPage = nav;

            // set all global value.... 
            Global.DailyHoroscope.DayName = DateTime.Now.ToString("dddd");
            Global.DailyHoroscope.DateTimeNow = DateTime.Now.Date;
            Global.DailyHoroscope.Financedate = DateTime.Now.Date;
            Global.DailyHoroscope.Traveldate = DateTime.Now.Date;

            // fetch daily horoscope data.
            GetDatafunctions.Instance.GetCurrentRashidata(DateTime.Now.Date);

        }

        // this method create/check already table and then update table with like value and appupdate.
        public async Task CheckDbVersion()
        {
            await Task.Run(() =>
            {
                // The shared connection is assigned here on a worker thread, after the constructor
                // has already moved on.
                Global.SQLiteConnection = DependencyService.Get<ISQLite>().GetConnectionWithCreateDatabase();
                // Must run before the like and update tables are read below.
                UpgradeDB();
                UpdateLikeAndUpdateTable();
            });
        }

        // this method upgrades the database when its version is below 1.0.
        private void UpgradeDB()
        {
            if (Global.GetDatabaseVersion() < 1.0)
            {
                Global.UpgradeDB();
            }
        }

        // this method update applike number.
        private void UpdateLikeAndUpdateTable()
        {
            ApplikeModel.Applike model = ApplikeModel.Get();
            // Launches are counted only while IsNeverShow is false; after that the count stays
            // fixed.
            if (!model.IsNeverShow)
            {
                model.LikeCount += 1;
                ApplikeModel.Update(model);
            }

            AppUpdateModel.AppUpdate update = AppUpdateModel.Get();
            string date = DateTime.Now.ToString("dd/MM/yyyy");
            // This is a plain text comparison, so the stored date is rewritten at most once per
            // day.
            if (update.ShowDate != date)
            {
                update.ShowDate = date;
                AppUpdateModel.Update(update);
            }
        }

        protected override void OnStart()
        {
            AppCenter.Start("android=APP_CENTER_SECRET_PLACEHOLDER", typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
