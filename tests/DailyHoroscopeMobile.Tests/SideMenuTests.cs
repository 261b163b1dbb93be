/*
 * Opens the side menu with the "menu" command and checks what each row does. Navigation rows
 * replace the detail page, link rows print browser, launcher or share lines to the captured
 * output, and the rating popup saves a choice. SideBarOf reaches the menu page through the app's
 * main NavigationPage, so the tests can inspect Detail, IsPresented and the menu list directly.
 */
using System;
using System.Linq;
using DailyHoroscopeMobile.Models;
using DailyHoroscopeMobile.Views;
using Xamarin.Forms;
using Xunit;

namespace DailyHoroscopeMobile.Tests
{
    public class SideMenuTests
    {
        static SideBar SideBarOf(Session session) => (SideBar)((NavigationPage)session.Phone.App.MainPage).CurrentPage;

        [Theory]
        [InlineData("Home")]
        [InlineData("Change Rashi")]
        public void NavigationRowsShowAFreshSelectRashiAndCloseTheMenu(string row)
        {
            using var session = new Session().Start();
            session.Do("tap Leo");
            // Kept to show that the row builds a new detail page instead of reusing the old one.
            Page before = SideBarOf(session).Detail;

            string screen = session.Do("menu", "tap " + row);

            Assert.StartsWith("=== SelectRashi ===", screen);
            Assert.NotSame(before, SideBarOf(session).Detail);
            // IsPresented being false means the menu has closed.
            Assert.False(SideBarOf(session).IsPresented);
        }

        [Fact]
        public void RowsOpenTheStoreTheSitesAndTheShareSheet()
        {
            using var session = new Session().Start();

            session.Do("menu", "tap Rate Us");
            Assert.Contains("[launcher] http://play.google.com/store/apps/details?id=" + Xamarin.Essentials.AppInfo.PackageName, session.Output);
            Assert.False(SideBarOf(session).IsPresented);

            // The menu is opened once, then five rows are tapped in turn, and each prints its own
            // line.
            session.Do("menu", "tap Other Apps", "tap Obralin Website", "tap Youtube Page", "tap Facebook Page", "tap Share Application");
            Assert.Contains("[browser] https://play.google.com/store/apps/developer?id=Vedic+Apps+Studio", session.Output);
            Assert.Contains("[browser] https://obralin.example/", session.Output);
            Assert.Contains("[browser] https://www.youtube.com/user/obralinweb", session.Output);
            Assert.Contains("[browser] https://www.facebook.com/obralin/", session.Output);
            Assert.Contains("[share] Daily Vedic Horoscope | I liked this app", session.Output);
            Assert.Contains("URL: | https://play.google.com/store/apps/details?id=", session.Output);
        }

        [Fact]
        public void TheRatingPopupOpensTheStoreOrSavesLater()
        {
            using var session = new Session().Start();

            Assert.StartsWith("=== RatingUsPop ===", session.Do("menu", "tap Send Feedback"));
            // Rate us launches the store page but leaves the popup showing.
            Assert.StartsWith("=== RatingUsPop ===", session.Do("tap Rate us"));
            Assert.Contains("[launcher] http://play.google.com/store/apps/details?id=" + Xamarin.Essentials.AppInfo.PackageName, session.Output);

            Assert.StartsWith("=== SelectRashi ===", session.Do("tap Rate us Later"));
            // Restarting on the same folder shows the choice was saved in the app's Properties
            // under LATER.
            Assert.Equal(false, session.Start().Phone.App.Properties["LATER"]);
        }

        [Fact]
        public void LogoutMakesTheLoginInactiveAndSavesIt()
        {
            using var session = new Session().Start();
            Global.LoginModel = new LoginModel { Name = "Asha", EmailId = "asha@example.com", Active = true };
            // Saves a logged-in user so that Logout has a login to deactivate.
            DependencyService.Get<ISQLite>().InsertUserLoginInfo();
            SideBar sideBar = SideBarOf(session);
            // The menu has no Logout row by default, so one is added and the list view is given a
            // fresh copy of menuList so that it shows the new row.
            sideBar.menuList.Add(new MasterPageItem { id = 10, Title = "Logout", Icon = "logout.png" });
            ((ListView)((ContentPage)sideBar.Master).Content).ItemsSource = sideBar.menuList.ToList();

            session.Do("menu", "tap Logout");

            Assert.False(DependencyService.Get<ISQLite>().GetUserLoginInfo().Active);
            // Logout leaves no popup open.
            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
        }
    }
}
