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
            display();
        }




        public void display()
        {
            // Data is loaded for the travel date before the labels below read it.
            GetDatafunctions.Instance.GetCurrentRashidata(Models.Global.DailyHoroscope.Trevaldate);
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            Currentdate.Text = Models.Global.DailyHoroscope.Trevaldate.Date.ToString("dd MMMM yyyy");
            LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(Models.Global.DailyHoroscope.UserSign), Models.Global.DailyHoroscope.Trevaldate.Date);
            SunSignImage.Source = Models.Global.DailyHoroscope.UserSign.ToLower() + ".png";
            // The format is sign, degrees, then minutes.
            Currentpos.Text = Models.Global.DailyHoroscope.CurrentSign + " " + Models.Global.DailyHoroscope.MoonPosition + "° " + Models.Global.DailyHoroscope.Minutes + "'";
        }


        public string ToTitleCase(string str)
        {
            // Lowercasing first makes an all-caps sign like "LEO" become "Leo".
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

            // Drops the time of day before adding a day, so the date shown and the value read by
            // the next page are both midnight of the following day.
            Models.Global.DailyHoroscope.Trevaldate = Models.Global.DailyHoroscope.Trevaldate.Date.AddDays(1);
            Models.Global.DailyHoroscope.DayName = Models.Global.DailyHoroscope.Trevaldate.ToString("dddd");
            // Data is reloaded for the new date before the next page is built, so that page reads
            // values for the following day.
            GetDatafunctions.Instance.GetCurrentRashidata(Models.Global.DailyHoroscope.Trevaldate);

            // The next page is pushed first and this page removed after, so the navigation stack
            // is never empty.
            await Navigation.PushAsync(new NextdayTravel(), false);
            Navigation.RemovePage(this);
        }


    }
}
