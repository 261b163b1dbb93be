/*
 * Shows a finance horoscope for a day after today, reading its date, sign and moon position from
 * the shared static DailyHoroscope state. The constructor builds the layout and then fills the
 * labels from that state. The day buttons move DailyHoroscope.Financedate, reload that day's data
 * through GetCurrentRashidata, push a new page and remove this one, so the new page's constructor
 * reads the updated state.
 */
using AstrobixDat;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.Models;
using static DailyHoroscopeMobile.Models.Global;
using DailyHoroscopeMobile.ViewModels;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NextdayFinance : ContentPage
    {
        public static DateTime Date;
        public static string DateTimeZone;
        public DateTime DatePass;
        public static string Data;
        public static string Sign;
        public static string Horoscope;
        public NextdayFinance()
        {
            InitializeComponent();
            // display must run after InitializeComponent because it writes to the named controls
            // created there.
            display();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

        }

        public void display()
        {

            Currentdate.Text = DailyHoroscope.Financedate.Date.ToString("dd MMMM yyyy");
			// Runs before the lucky-number label is filled and stores the sign number from
			// AstroManager in DailyHoroscope.LuckyNumber.
			GetLuckNumColor();
			// The sign is lowercased and then title-cased, so "LEO" becomes "Leo", before the
			// lookup for the selected date.
			LuckyNumber.Text = Getluckynumber.GetLuckyNum(ToTitleCase(DailyHoroscope.CurrentSign), DailyHoroscope.Financedate.Date);
            SunSignImage.Source = DailyHoroscope.UserSign.ToLower() + ".png";
            // With sign Leo, MoonPosition 12 and Minutes 30, this gives "Leo at 12° 30'".
            Currentpos.Text = DailyHoroscope.CurrentSign + " at " + DailyHoroscope.MoonPosition + "° " + DailyHoroscope.Minutes + "'";



        }

		public string ToTitleCase(string str)
		{
			return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
		}

		public void GetLuckNumColor()
		{
			DailyHoroscope.LuckyNumber = AstroManager.GetRashiNum(DailyHoroscope.CurrentSign);
		}

		private async void PreviousDay_Click(object sender, EventArgs e)
        {

			// From tomorrow, stepping back reaches today, so the today page FinanceHoroscope is
			// shown instead of this page type.
			if (DailyHoroscope.Financedate.Date ==DateTime.Now.Date.AddDays(+1))
			{

				DailyHoroscope.Financedate = DailyHoroscope.Financedate.Date.AddDays(-1);
				DailyHoroscope.DayName = DailyHoroscope.Financedate.ToString("dddd");
				// Data is reloaded before the push because the new page's constructor reads
				// DailyHoroscope.
				GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Financedate);
				
					await Navigation.PushAsync(new FinanceHoroscope(), false);
					Navigation.RemovePage(this);
			}
			// Dates two or more days ahead step back one day and stay on this page type; today or
			// earlier matches neither branch, so nothing happens.
			if (DailyHoroscope.Financedate.Date > DateTime.Now.Date.AddDays(+1))
			{

				DailyHoroscope.Financedate = DailyHoroscope.Financedate.Date.AddDays(-1);
			DailyHoroscope.DayName = DailyHoroscope.Financedate.ToString("dddd");
			GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Financedate);
			
				await Navigation.PushAsync(new NextdayFinance(), false);
				Navigation.RemovePage(this);
			}
		}

		private async void NextDayButton_Clicked(object sender, EventArgs e)
		{

			// There is no upper bound on the date; each click moves it forward one day.
			DailyHoroscope.Financedate = DailyHoroscope.Financedate.Date.AddDays(+1);
			DailyHoroscope.DayName = DailyHoroscope.Financedate.ToString("dddd");
			GetDatafunctions.Instance.GetCurrentRashidata(DailyHoroscope.Financedate);
			
			await Navigation.PushAsync(new NextdayFinance(), false);
			Navigation.RemovePage(this);


		}

		private async void ImageButton_Clicked_1(object sender, EventArgs e)
		{
			await Browser.OpenAsync("https://www.vendor-home.example/", BrowserLaunchMode.External);
		}

        private async void ImageButton_Clicked_2(object sender, EventArgs e)
        {

            await Browser.OpenAsync("https://www.horoscope-portal.example/", BrowserLaunchMode.External);
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {

        }
    }
}
