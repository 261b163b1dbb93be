/*
 * Shows horoscope details for a day after today, reading and writing shared static state on
 * DailyHoroscope rather than instance fields. The constructor fills the labels from that state.
 * The day buttons move DailyHoroscope.DateTimeNow by one day and reload data through
 * GetDatafunctions.Instance.GetCurrentRashidata. They then push a new page and remove this one, so
 * only one day page stays on the stack.
 */
using System;
using System.Collections.Generic;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.Models;
using static DailyHoroscopeMobile.Models.Global;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NextDayData : ContentPage
    {
        public static DateTime Date;
        public static string DateTimeZone;
        public static string Sign;
        public DateTime DatePass;
        public static string Type;
        public static string Horoscope;
        List<DataModel> Data
        {
            get; set;
        }

        public NextDayData()
        {
            InitializeComponent();
            display();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
        }
        public void display()
        {
            // Formats as day number, full month name and four-digit year.
            Currentdate.Text = DailyHoroscope.DateTimeNow.Date.ToString("dd MMMM yyyy");
            GetLuckNumColor();
            LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(DailyHoroscope.CurrentSign), DailyHoroscope.DateTimeNow.Date);
            SunSignImage.Source = DailyHoroscope.UserSign.ToLower() + ".png";
            // For example, CurrentSign "Leo", MoonPosition 12 and Minutes 30 give "Leo at 12°
            // 30'".
            Currentpos.Text = DailyHoroscope.CurrentSign + " at "
                                      + DailyHoroscope.MoonPosition.ToString() + "° " + DailyHoroscope.Minutes + "'";
        }
        public string ToTitleCase(string str)
        {
            // Lowercasing first matters because ToTitleCase leaves all-caps words unchanged, so
            // "ARIES" becomes "Aries" only after this.
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }

        /// <summary>
        /// Stores the GetRashiNum result for the current sign in shared state; the lucky number
        /// label is filled by a separate call.
        /// </summary>
        public void GetLuckNumColor()
        {

            DailyHoroscope.LuckyNumber = AstrobixDat.AstroManager.GetRashiNum(DailyHoroscope.CurrentSign);


        }

        private async void PreviousDay_Click(object sender, EventArgs e)
        {
            // From tomorrow, stepping back returns to today's MainHoroscope page. The date becomes
            // today, so the second check below is then false.
            if (DailyHoroscope.DateTimeNow.Date == DateTime.Now.Date.AddDays(1))
            {
                DailyHoroscope.DateTimeNow = DailyHoroscope.DateTimeNow.Date.AddDays(-1);
                GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.DateTimeNow);
                await Navigation.PushAsync(new MainHoroscope(), false);
                Navigation.RemovePage(this);
            }
            // When the date is two or more days ahead, stepping back stays on this page type.
            // Dates at or before today match neither check, so nothing happens.
            if (DailyHoroscope.DateTimeNow.Date > DateTime.Now.Date.AddDays(1))
            {
                DailyHoroscope.DateTimeNow = DailyHoroscope.DateTimeNow.Date.AddDays(-1);
                GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.DateTimeNow);

                await Navigation.PushAsync(new NextDayData(), false);
                Navigation.RemovePage(this);
            }

        }
        private async void NextDayButton_Clicked(object sender, EventArgs e)
        {
            // There is no upper limit on how far ahead this can step.
            DailyHoroscope.DateTimeNow = DailyHoroscope.DateTimeNow.Date.AddDays(1);
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.DateTimeNow);

            await Navigation.PushAsync(new NextDayData(), false);
            Navigation.RemovePage(this);

        }

        private async void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://vendor.example/", BrowserLaunchMode.SystemPreferred);
        }

        private async void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://horoscope-site.example/", BrowserLaunchMode.SystemPreferred);
        }
    }
}
