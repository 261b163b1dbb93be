/*
 * Builds the side drawer of a master-detail page and handles taps on it. Each time the page
 * appears, load rebuilds the menu list, binds it to the drawer's list view and resets the detail
 * area to a navigation page showing SelectRashi. A tap is handled by switching on the item's
 * numeric id. Depending on the id, it swaps the detail page, opens a store listing or external
 * site, shows a popup, shares a message, or runs the logout sequence. The id decides the action,
 * not the item's position in the list.
 */
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.UI.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideBar : MasterDetailPage
    {
        /// <summary>
        /// Replaced with a new list on every load call and used as the drawer list view's item
        /// source.
        /// </summary>
        public List<MasterPageItem> menuList { get; set; }
        public SideBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on each Appearing event, so coming back to this page replaces the menu and resets
        /// Detail, which drops any pages pushed onto the previous detail stack.
        /// </summary>
        public void load()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            menuList = new List<MasterPageItem>();
            // Creating our pages for menu navigation
            // Here you can define title for item, 
            // icon on the left side, and page that you want to open after selection

            var page1 = new MasterPageItem() { id = 1, Title = "Home", Icon = "home.png" };
            var page2 = new MasterPageItem() { id = 2, Title = "Change Rashi", Icon = "changeuser.png" };
            var page3 = new MasterPageItem() { id = 3, Title = "Rate Us", Icon = "Rateus.png" };
            var page4 = new MasterPageItem() { id = 4, Title = "Send Feedback ", Icon = "feedbackalpha.png" };
            var page5 = new MasterPageItem() { id = 5, Title = "Obralin Website", Icon = "website.png" };
            var page6 = new MasterPageItem() { id = 6, Title = "Youtube Page", Icon = "youtube.png" };
            var page7 = new MasterPageItem() { id = 7, Title = "Facebook Page", Icon = "fb.png" };
            var page8 = new MasterPageItem() { id = 8, Title = "Share Application", Icon = "share.png" };
            var page9 = new MasterPageItem() { id = 9, Title = "Other Apps", Icon = "otherapp.png" };
            var page10 = new MasterPageItem() { id = 10, Title = "Logout", Icon = "logout.png" };

            // Adding menu items to menuList
            menuList.Add(page1);
            menuList.Add(page2);
            menuList.Add(page3);
            menuList.Add(page4);

            // Item 9 is added before items 5 to 8, so it appears fifth in the drawer while its tap
            // is still handled by case 9.
            menuList.Add(page9);
            menuList.Add(page5);
            menuList.Add(page6);
            menuList.Add(page7);
            menuList.Add(page8);

            // Setting our list to be ItemSource for ListView in SideBar.xaml
            navigationDrawerList.ItemsSource = menuList;

            // Initial navigation, this can be used for our home page
            Detail = new NavigationPage(new SelectRashi());
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as MasterPageItem;
            // Ids 1 and 2 both show SelectRashi in a fresh navigation page; an id with no matching
            // case does nothing here apart from clearing the selection.
            switch (item.id)
            {
                case 1:
                    Detail = new NavigationPage(new SelectRashi());
                    IsPresented = false;
                    break;
                case 2:
                    Detail = new NavigationPage(new SelectRashi());
                    IsPresented = false;
                    break;
                case 3:
                    // The store link is built from the installed app's package name rather than a
                    // fixed id.
                    await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
                    IsPresented = false;
                    break;
                case 4:
                    await PopupNavigation.Instance.PushAsync(new RatingUsPop());
                    IsPresented = false;
                    break;
                // The browser cases leave IsPresented unchanged, so the drawer is still open when
                // the user returns.
                case 5:
                    await Browser.OpenAsync(new Uri("https://obralin.example/"));
                    break;
                case 6:
                    await Browser.OpenAsync(new Uri("https://www.youtube.com/user/obralinweb"));
                    break;
                case 7:
                    await Browser.OpenAsync(new Uri("https://www.facebook.com/obralin/"));
                    break;
                case 9:
                    await Browser.OpenAsync(new Uri("https://play.google.com/store/apps/developer?id=Vedic+Apps+Studio"));
                    break;
                case 8:
                    // Unlike case 3, the shared link uses a fixed store id rather than the running
                    // package name.
                    await Plugin.Share.CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage
                    {
                        Text = "I liked this app 'Daily Vedic Horoscope' for Android phones! Click on the link below to try it out" + Environment.NewLine + "URL:",
                        Title = "Daily Vedic Horoscope",
                        Url = "https://play.google.com/store/apps/details?id=com.obralin.numerodaily&hl=en"
                    });
                    break;
                case 10:
                    // Logout is async void and is not awaited, so IsPresented is set and the
                    // selection cleared before its steps finish.
                    Logout();
                    IsPresented = true;
                    break;
            }

            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Shows a loading popup, clears the global login flag and stores it through the platform
        /// SQLite service. It then pushes a new SideBar modally on the app's main page and pops it
        /// right away. Finally it closes the popup through Global.ClosePopup.
        /// </summary>
        async void Logout()
        {
            await PopupNavigation.Instance.PushAsync(new LoadScreen());
            // The flag is cleared before the SQLite update call, which takes no arguments.
            Global.LoginModel.Active = false;
            DependencyService.Get<ISQLite>().UpdateUserLoginInfo();
            await App.Current.MainPage.Navigation.PushModalAsync(new SideBar());
            await App.Current.MainPage.Navigation.PopModalAsync();
            Global.ClosePopup();
        }
        
        private void MasterDetailPage_Appearing(object sender, EventArgs e)
        {
            // Rebuilds the menu and detail page on every appearance, not just the first.
            load();
        }
    }
}
