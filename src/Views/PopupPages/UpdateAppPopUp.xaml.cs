/*
 * Shows a popup telling the user an update is available. It sets its texts after construction and
 * offers two buttons: one closes the popup, and the other closes it and opens the app's Play Store
 * listing, built from the installed package name.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using AsyncAwaitBestPractices;

namespace DailyHoroscopeMobile.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateAppPopUp : PopupPage
    {
        #region Constructor
        public UpdateAppPopUp()
        {
            // Must run before LoadInterface, because it creates the labels and buttons whose texts
            // that method sets.
            InitializeComponent();
            // A constructor cannot await, so the text setup starts here without being awaited.
            LoadInterface().SafeFireAndForget();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets text strings on page.
        /// </summary>
        /// <returns></returns>
        public async Task LoadInterface()
        {
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
            {
                this.lblHeading.Text = "Update Available";
                this.lblSubheading.Text = "There's a new version avaialble.";
                this.btnUpdate.Text = "Update Now";
                this.btnLater.Text = "Later";
            });
        }
        #endregion

        #region Events
        private async void btnLater_Clicked(object sender, EventArgs e)
        {
            //Dismiss the pop up and give the user a chance 
            await PopupNavigation.Instance.PopAsync();
        }

        private async void btnUpdate_Clicked(object sender, EventArgs e)
        {
            // The popup is removed first, so it is no longer shown when the store page opens.
            await PopupNavigation.Instance.PopAsync();

            //Open the store page to get the latest version of the app.
            await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));

        }
        #endregion
    }
}
