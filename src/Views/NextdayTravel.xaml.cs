/*
 * Shows the travel horoscope for a day after today, reading the shared static DailyHoroscope
 * state: date, current sign, moon position and user sign. That state must already be filled, by
 * GetCurrentRashidata, before the page is constructed, because the constructor renders it at once.
 * The day buttons move DailyHoroscope.Traveldate by one day, reload the data, push a fresh page
 * and remove this one. This keeps a single day page on the navigation stack.
 */
using AstrobixDat;
using DailyHoroscopeMobile.Function_Classes;
using static DailyHoroscopeMobile.Models.Global;
using DailyHoroscopeMobile.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NextdayTravel : ContentPage
    {
        public static DateTime Date;
        public static string DateTimeZone;
        public static string Data;
        public static string Sign;
        public DateTime DatePass;
        public static string Type;
        public NextdayTravel()
        {
            InitializeComponent();
            display();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
        }

        public void display()
        {
            
            // Shows a two-digit day, the full month name and a four-digit year, using the current
            // culture.
            Currentdate.Text = DailyHoroscope.Traveldate.Date.ToString("dd MMMM yyyy");

            // This stores the sign's number in DailyHoroscope.LuckyNumber, while the label below
            // takes its text from Getluckynumber instead.
            GetLuckNumColor();

            // The sign is title-cased before the lookup, so "ARIES" is passed as "Aries".
            LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(DailyHoroscope.CurrentSign), DailyHoroscope.Traveldate.Date);
            // The image comes from the user's own sign rather than CurrentSign, so "Leo" loads
            // "leo.png".
            SunSignImage.Source = DailyHoroscope.UserSign.ToLower()+ ".png";

            // This produces text such as "Taurus at 12° 30'".
            Currentpos.Text = DailyHoroscope.CurrentSign + " at " + DailyHoroscope.MoonPosition.ToString()+ "° "+ DailyHoroscope.Minutes+"'";



        }


        public string ToTitleCase(string str)
        {
            // The string is lowercased first because ToTitleCase leaves all-uppercase words
            // unchanged.
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());

        }


        public void GetLuckNumColor()
        {
            DailyHoroscope.LuckyNumber = AstroManager.GetRashiNum(DailyHoroscope.CurrentSign);

        }

        private async void NextDayButton_Clicked(object sender, EventArgs e)
        {

            // The date and data are updated before the new page is created, because its
            // constructor reads them.
            DailyHoroscope.Traveldate = DailyHoroscope.Traveldate.Date.AddDays(1);
            DailyHoroscope.DayName = DailyHoroscope.Traveldate.ToString("dddd");

            GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Traveldate);
            await Navigation.PushAsync(new NextdayTravel(), false);

            Navigation.RemovePage(this);
        }

        private async void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://maker.example/", BrowserLaunchMode.External);
        }

        private async void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://astro-site.example/", BrowserLaunchMode.External);
        }

        private async void PreviousDay_Click(object sender, EventArgs e)
        {
            // When the travel date is tomorrow, going back lands on today, which TravelHoroscope
            // shows. Later dates stay on this page type, and earlier dates do nothing.
            if(DailyHoroscope.Traveldate.Date == DateTime.Now.Date.AddDays(1))
            {
                DailyHoroscope.Traveldate = DailyHoroscope.Traveldate.Date.AddDays(-1);
                DailyHoroscope.DayName = DailyHoroscope.Traveldate.ToString("dddd");
                GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Traveldate);
                await Navigation.PushAsync(new TravelHoroscope(), false);
                Navigation.RemovePage(this);
            }
            else if(DailyHoroscope.Traveldate.Date > DateTime.Now.Date.AddDays(1))
            {
                DailyHoroscope.Traveldate = DailyHoroscope.Traveldate.Date.AddDays(-1);
                DailyHoroscope.DayName = DailyHoroscope.Traveldate.ToString("dddd");
                GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Traveldate);
                await Navigation.PushAsync(new NextdayTravel(), false);
                Navigation.RemovePage(this);
            }
           

          

        }
    }
}
