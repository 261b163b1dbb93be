/*
 * Shows a horoscope page for a travel date. On construction it loads moon and sign data for the
 * shared DailyHoroscope.Traveldate, then fills the date, lucky number, sign image and
 * moon-position labels from static DailyHoroscope fields. The next-day button moves that shared
 * date forward one day, reloads the data and replaces this page with a NextdayTravel page.
 */
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static DailyHoroscopeMobile.Models.Global;
using DailyHoroscopeMobile.DataBase;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.ViewModels;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelHoroscope : ContentPage
    {

        public static string DateTimeZone, Sign;
        public TravelHoroscope()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it writes to the named XAML
            // controls, which are null until then.
            display();
        }




        public void display()
        {
            // Data is loaded for the travel date before the labels below read it.
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Traveldate);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            Currentdate.Text = DailyHoroscope.Traveldate.Date.ToString("dd MMMM yyyy");
            LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(DailyHoroscope.UserSign), DailyHoroscope.Traveldate.Date);
            // The image file name is the lowercased sign, so "Aries" gives "aries.png".
            SunSignImage.Source = DailyHoroscope.UserSign.ToLower() + ".png";
            // The position shows the sign, then degrees, then minutes, for example "Leo 12° 30'".
            Currentpos.Text = DailyHoroscope.CurrentSign + " " + DailyHoroscope.MoonPosition + "° " + DailyHoroscope.Minutes + "'";
        }


        public string ToTitleCase(string str)
        {
            // The string is lowercased first because TextInfo.ToTitleCase leaves all-caps words
            // unchanged, so "ARIES" becomes "Aries". A null str throws here.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }
        private void NextDayTravel_Clicked(object sender, EventArgs e)
        {


        }
        private async void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://elrevan.com/");
        }
        private async void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://obralin.com/");
        }
        private void ImageButton_Clicked(object sender, EventArgs e)
        {

        }
        private async void NextDay_Clicked(object sender, EventArgs e)
        {

            // Using .Date drops the time, so the new travel date is midnight of the next day.
            DailyHoroscope.Traveldate = DailyHoroscope.Traveldate.Date.AddDays(1);
            DailyHoroscope.DayName = DailyHoroscope.Traveldate.ToString("dddd");
            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Traveldate);

            await Navigation.PushAsync(new NextdayTravel(), false);
            // The page is removed after the push so the back stack does not keep the previous
            // day's page.
            Navigation.RemovePage(this);
        }


    }
}
