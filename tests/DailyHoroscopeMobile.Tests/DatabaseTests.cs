/*
 * Checks how the app's local database and launch counters behave across restarts. Each Session has
 * its own data folder, and StartTimes starts the app there again and again, so counts build up
 * launch by launch. After starting, the tests read the saved models directly. They also check the
 * popups that the back button or a start argument shows, and the store line that the launcher
 * prints.
 */
using System;
using System.IO;
using DailyHoroscopeMobile.Models;
using Xamarin.Forms;
using Xunit;

namespace DailyHoroscopeMobile.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// The line the launcher prints when the store page opens.
        /// </summary>
        static readonly string StorePage = "[launcher] http://play.google.com/store/apps/details?id=" + Xamarin.Essentials.AppInfo.PackageName;

        [Fact]
        public void AnEmptyFileIsUpgradedAndTheFirstLaunchIsCounted()
        {
            using var session = new Session();
            // An empty database file is placed in the session folder, which XDG_DATA_HOME points
            // at, before the first start.
            File.WriteAllBytes(Path.Combine(session.Folder, "DailyHoroscope.db3"), new byte[0]);

            session.Start();

            Assert.Equal(1.0, Global.GetDatabaseVersion());
            Assert.Equal(1, ApplikeModel.Get().LikeCount);
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), AppUpdateModel.Get().ShowDate);
            Assert.Equal(12, DependencyService.Get<ISQLite>().Finance().Count);
        }

        [Fact]
        public void BackOffersTheRatePopupFromTheSixthLaunchUntilTheUserSaysNo()
        {
            using var session = new Session();
            // Five launches are too few for the rating popup, so back shows a toast and ends the
            // app.
            session.StartTimes(5).Do("back");
            Assert.Contains("[toast] ", session.Output);
            Assert.True(session.Phone.Ended);

            // On the sixth launch, back shows the popup instead of quitting.
            string popup = session.StartTimes(1).Do("back");
            Assert.StartsWith("=== RateAppPopUp ===", popup);
            Assert.False(session.Phone.Ended);

            Assert.StartsWith("=== SelectRashi ===", session.Do("tap No"));
            Assert.True(ApplikeModel.Get().IsNeverShow);

            // Once No has set IsNeverShow, back ends the app again.
            session.StartTimes(1).Do("back");
            Assert.True(session.Phone.Ended);
            Assert.Equal(6, ApplikeModel.Get().LikeCount);
        }

        [Fact]
        public void YesOnTheRatePopupOpensTheStorePage()
        {
            using var session = new Session();
            session.StartTimes(6).Do("back");

            Assert.StartsWith("=== SelectRashi ===", session.Do("tap Yes"));
            Assert.Contains(StorePage, session.Output);
        }

        [Fact]
        public void TheUpdatePopupClosesOnLaterAndOpensTheStoreOnUpdateNow()
        {
            using var session = new Session();
            // Starting with a page name opens that popup on top of the first page.
            Assert.StartsWith("=== UpdateAppPopUp ===", session.Start("UpdateAppPopUp").Screen);
            Assert.StartsWith("=== SelectRashi ===", session.Do("tap Later"));
            Assert.DoesNotContain("[launcher]", session.Output);

            session.Start("UpdateAppPopUp").Do("tap Update Now");
            Assert.Contains(StorePage, session.Output);
        }
    }
}
