/*
 * Shows a popup asking the user to rate the app: one button opens the app's store listing, and the
 * other records a "LATER" flag as false in the application properties and closes the popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingUsPop : PopupPage
    {
        public int CompleteBW { get; private set; }

             public RatingUsPop()
        {
            InitializeComponent();

            main2.IsVisible = true;
            FeedbackGrid.IsVisible = true;
            Heading.IsVisible = true;

        }

        
        private async void Button_Clicked(object sender, EventArgs e)
        {
            // The listing URL is built from the package name of the running app.
            await Launcher.OpenAsync($"http://play.google.com/store/apps/details?id={AppInfo.PackageName}");
        }

        private void RateLater_Clicked(object sender, EventArgs e)
        {

            Application.Current.Properties["LATER"] = false;
            Application.Current.SavePropertiesAsync();
            // Removes the popup at the top of the popup stack.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
