/*
 * Shows a popup asking the user to rate the app. Construction fills in its texts on the main
 * thread without waiting. "No" stores a never-show flag through ApplikeModel, then closes the
 * popup. "Yes" closes it and opens this app's Play Store page.
 */
using System;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using DailyHoroscopeMobile.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateAppPopUp
    {
        #region [ Constructor ]
        public RateAppPopUp()
        {
            InitializeComponent();
            // The task is started without being awaited, so the constructor returns before the
            // texts are set.
            LoadInterface().SafeFireAndForget();
        }

        #endregion

        #region [ Functions ]

        public async Task LoadInterface()
        {
            // Setting control text must happen on the UI thread, so the assignments are dispatched
            // there.
            await Device.InvokeOnMainThreadAsync(() =>
                {
                    //Header label
                    lblHeading.Text = "Daily Vedic Horoscope";

                    //Subtext label
                    lblSubheading.Text = "Will you show your love by rating us 5 * on the play store ?";
                                        //Buttons
                btnYes.Text =  "Yes";
                    btnNo.Text =  "No";
                }
            );
        }

        #endregion

        #region [ Events ]

        private async void btnNo_Clicked(object sender, EventArgs e)
        {
          ApplikeModel.Applike applikeModel = ApplikeModel.Get();
            // The model is only written back when the flag actually changes.
            if (!applikeModel.IsNeverShow)
            {
                applikeModel.IsNeverShow = true;
                ApplikeModel.Update(applikeModel);
            }
            await PopupNavigation.Instance.PopAsync();
        }

        private async void btnYes_Clicked(object sender, EventArgs e)
        {
          await PopupNavigation.Instance.PopAsync();

          // The store address is built from this app's own package name.
          await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
        }
        #endregion
    }
}
