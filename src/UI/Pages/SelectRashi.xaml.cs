/*
 * Lets the user pick one of the twelve zodiac signs and opens the horoscope page for it, along
 * with menu, browser, details-page and back-button handling. The constructor refreshes the shared
 * static date fields on DailyHoroscope and reloads the day's data once per calendar day. Each sign
 * button calls PostData, which writes the sign's number, upper-cased name and element into those
 * same statics before ShowHoroscope is pushed, so that page reads them after they are set.
 */
using System;
using System.Threading.Tasks;
using AstrobixDat;
using DailyHoroscopeMobile.Classes;
using DailyHoroscopeMobile.Constants;
using DailyHoroscopeMobile.Function_Classes;
using DailyHoroscopeMobile.Models;
using static DailyHoroscopeMobile.Models.ApplikeModel;
using static DailyHoroscopeMobile.Models.Global;
using DailyHoroscopeMobile.Pages;
using DailyHoroscopeMobile.Views;
using DailyHoroscopeMobile.Views.PopupPages;
using FFImageLoading.Forms;
using Java.Lang;
using Microsoft.AppCenter.Crashes;
using Plugin.Share;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace DailyHoroscopeMobile.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectRashi : ContentPage
    {
        #region Property
        public static String Sign;
        public static String DateTimeZone;
        #endregion

        public SelectRashi()
        {

            InitializeComponent();
            // The comparison uses the date part only, so the refresh runs on the first page
            // creation after midnight and is skipped for later creations on the same day.
            if (DailyHoroscope.DateTimeNow != DateTime.Now.Date)
            {
                DailyHoroscope.DayName = DateTime.Now.ToString("dddd");
                DailyHoroscope.DateTimeNow = DateTime.Now.Date;
                DailyHoroscope.Financedate = DateTime.Now.Date;
                DailyHoroscope.Traveldate = DateTime.Now.Date;

                GetDatafunctions.Instance.GetCurrentRashidata(DateTime.Now.Date);
            }
        }
        public void GetLuckNumColor()
        {
        }

        #region Click Event
        /// <summary>
        /// Opens the flyout menu; this cast chain throws InvalidCastException unless MainPage is a
        /// NavigationPage whose current page is a MasterDetailPage.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            ((MasterDetailPage)((NavigationPage)Application.Current.MainPage).CurrentPage).IsPresented = true;
        }
        private async void logiclicked(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://horoscope-site.example/", BrowserLaunchMode.SystemPreferred);
        }
        /// <summary>
        /// Returning true consumes the back press, so the page is never popped here; the app either
        /// shows the rating popup or closes through the platform service.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Applike obj = ApplikeModel.Get();
            // The rating prompt appears only once the like count reaches 6 and the user has not
            // opted out; the popup push is not awaited.
            if (!obj.IsNeverShow && obj.LikeCount >= 6)
            {
                PopupNavigation.Instance.PushAsync(new RateAppPopUp());
            }
            else
            {
                DependencyService.Get<ISQLite>().CloseAppWithToast();
            }
            return true;
        }
        private async void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://app-developer.example/", BrowserLaunchMode.External);
        }
        private async void Checkbtn_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new UserDetailsPage());
        }
        /// <summary>
        /// Lucky number and element come from the sign name; for "Leo", UserSign becomes "LEO", and
        /// the element lookup receives that upper-cased value.
        /// </summary>
        public async Task PostData(string sign)
        {
            try
            {
                DailyHoroscope.LuckyNumber = AstroManager.GetRashiNum(sign);
                DailyHoroscope.UserSign = sign.ToUpper();
                DailyHoroscope.Tatwa = AstroManager.GetSignElem(DailyHoroscope.UserSign);
                // The ad load is awaited first, so navigation waits until it finishes.
                await Global.LoadAd();
                await Navigation.PushAsync(new ShowHoroscope());


                GetLuckNumColor();
            }
            catch (IndexOutOfBoundsException ex)
            {
                Crashes.TrackError(ex);
            }

        }

        /// <summary>
        /// Each sign handler passes the capitalized English sign name to PostData.
        /// </summary>
        private async void Pisces_Clicked(object sender, EventArgs e)
        {
            await PostData("Pisces");
        }

        private async void Aquarius_Clicked(object sender, EventArgs e)
        {
            await PostData("Aquarius");
        }

        private async void Capricorn_Clicked(object sender, EventArgs e)
        {
            await PostData("Capricorn");
        }

        private async void Sagittarius_Clicked(object sender, EventArgs e)
        {
            await PostData("Sagittarius");
        }

        private async void Scorpio_Clicked(object sender, EventArgs e)
        {
            await PostData("Scorpio");
        }

        private async void Libra_Clicked(object sender, EventArgs e)
        {
            await PostData("Libra");
        }

        private async void Virgo_Clicked(object sender, EventArgs e)
        {
            await PostData("Virgo");
        }

        private async void Leo_Clicked(object sender, EventArgs e)
        {
            await PostData("Leo");
        }

        private async void Cancer_Clicked(object sender, EventArgs e)
        {
            await PostData("Cancer");
        }

        private async void Gemini_Clicked(object sender, EventArgs e)
        {
            await PostData("Gemini");
        }

        private async void Taurus_Clicked(object sender, EventArgs e)
        {
            await PostData("Taurus");
        }

        private async void Aries_Clicked(object sender, EventArgs e)
        {
            await PostData("Aries");
        }

        /// <summary>
        /// Same flyout-opening cast as ImageButton_Clicked, with the same requirement on the page
        /// structure.
        /// </summary>
        private void Menu_Clicked(object sender, EventArgs e)
        {
            ((MasterDetailPage)((NavigationPage)Application.Current.MainPage).CurrentPage).IsPresented = true;
        }
        #endregion
    }
}
