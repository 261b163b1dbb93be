/*
 * Shows one day's horoscope for the user's sign, read from shared static state on DailyHoroscope.
 * The constructor fills the date, lucky number, sign image and position labels once. Day
 * navigation changes the shared DateTimeNow, pushes a new page and removes this one, so each
 * instance shows only the date that was current when it was built.
 */
using DailyHoroscopeMobile.Function_Classes;
using static DailyHoroscopeMobile.Models.Global;
using DailyHoroscopeMobile.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using System.Net.Http;
using System.Security.Cryptography;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainHoroscope : ContentPage
    {
        public static string Sign;
        public static string DateTimeZone;
        public static string TimeZone;

        public MainHoroscope()
        {
            InitializeComponent();
            // Display writes to controls defined in XAML, so it must run after
            // InitializeComponent.
            Display();
        }
        public void Display()
        {
            // Runs before the labels are set, because the position label reads CurrentSign,
            // MoonPosition and Minutes from DailyHoroscope.
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.DateTimeNow);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            Currentdate.Text = DailyHoroscope.DateTimeNow.Date.ToString("dd MMMM yyyy");
            // The sign is passed in title case, for example "ARIES" becomes "Aries", and .Date
            // drops the time of day.
            LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(DailyHoroscope.UserSign),DailyHoroscope.DateTimeNow.Date);
            // The image file name is the lowercased sign plus .png, for example "aries.png".
            SunSignImage.Source = $"{DailyHoroscope.UserSign.ToLower()}.png";
            Currentpos.Text = $"{DailyHoroscope.CurrentSign} {DailyHoroscope.MoonPosition}° {DailyHoroscope.Minutes}'";
        }
        public string ToTitleCase(string str)
        {
            // The string is lowercased first because TextInfo.ToTitleCase leaves all-caps words as
            // they are. A null str throws here.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }
        /// <summary>
        /// Opens the side menu. Both casts assume the main page is a NavigationPage showing a
        /// MasterDetailPage; otherwise this throws a NullReferenceException.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            ((Application.Current.MainPage as NavigationPage).CurrentPage as MasterDetailPage).IsPresented = true;

        }

        private void Menu_clicked(object sender, EventArgs e)
        {

        }

        private async void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            await Xamarin.Essentials.Browser.OpenAsync("https://company.example/", Xamarin.Essentials.BrowserLaunchMode.External);

        }

        private async void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            await
                          Xamarin.Essentials.Browser.OpenAsync("https://horoscope-site.example/", Xamarin.Essentials.BrowserLaunchMode.External);
        }

        private void ImageButton_Clicked_3(object sender, EventArgs e)
        {
        }

        private void NextDayButton_Clicked(object sender, EventArgs e)
        {

        }

        private async void PreviousDay_Click(object sender, EventArgs e)
        {

            // .Date resets the time to midnight before stepping back one day.
            DailyHoroscope.DateTimeNow = DailyHoroscope.DateTimeNow.Date.AddDays(-1);
            await Navigation.PushAsync(new MainHoroscope(), false);
            // Removing this page after the push keeps the back stack from growing with each day
            // step.
            Navigation.RemovePage(this);

        }

        private async void NextDay_Clicked(object sender, EventArgs e)
        {
            DailyHoroscope.DateTimeNow = DailyHoroscope.DateTimeNow.Date.AddDays(1);
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.DateTimeNow);
            // NextDayData steps back only from tomorrow on, so today or an earlier day stays here.
            await Navigation.PushAsync(DailyHoroscope.DateTimeNow.Date > DateTime.Now.Date ? new NextDayData() : (Page)new MainHoroscope(), false);
            Navigation.RemovePage(this);
        }
    }
}
