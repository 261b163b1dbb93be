/*
 * Shows the finance horoscope for the date in DailyHoroscope.Financedate, filling the date, lucky
 * number, sign image and moon position labels when the page is built. All of this state is static
 * and shared on DailyHoroscope. The next-day button moves that date forward, reloads the moon
 * data, and then replaces this page with NextdayFinance. Two image buttons open external web pages
 * in the browser.
 */
using DailyHoroscopeMobile.Classes;
using DailyHoroscopeMobile.Function_Classes;
using static DailyHoroscopeMobile.Models.Global;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinanceHoroscope : ContentPage
    {
        public static string DateTimeZone;
        public static DateTime DynamicDate;
        public static string Sign;
        public FinanceHoroscope()
        {
            InitializeComponent();
            // displaydata must run after InitializeComponent, because it writes to the named
            // controls that InitializeComponent creates.
            displaydata();
           
        }
       

        public void displaydata()
        {
            // Loads the moon data for the finance date first, because the Currentpos label below
            // reads CurrentSign, MoonPosition and Minutes from it.
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Financedate);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);


            Currentdate.Text = DailyHoroscope.Financedate.Date.ToString("dd MMMM yyyy");
            LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(DailyHoroscope.UserSign), DailyHoroscope.Financedate.Date);
            // The image file name is the lowercased sign plus ".png", so "Aries" gives
            // "aries.png".
            SunSignImage.Source = DailyHoroscope.UserSign.ToLower() + ".png";
            Currentpos.Text = DailyHoroscope.CurrentSign + " " + DailyHoroscope.MoonPosition.ToString() + "° " + DailyHoroscope.Minutes + "'";
        }
        public string ToTitleCase(string str)
        {
            // ToTitleCase leaves all-uppercase words unchanged, so the text is lowercased first;
            // "ARIES" becomes "Aries".
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }

        private async void NextDay_Clicked(object sender, EventArgs e)
        {
            // .Date drops any time of day before adding one day.
            DailyHoroscope.Financedate = DailyHoroscope.Financedate.Date.AddDays(1);
            DailyHoroscope.DayName = DailyHoroscope.Financedate.ToString("dddd");
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Financedate);
            await Navigation.PushAsync(new NextdayFinance(),false);
            // The new page is pushed before this one is removed, so the navigation stack never
            // becomes empty and doesn't grow with each click.
            Navigation.RemovePage(this);
        }

        private async void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://developer.example/", BrowserLaunchMode.External);
        }

        private async void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://horoscope-publisher.example/", BrowserLaunchMode.External);
        }
    }
}
