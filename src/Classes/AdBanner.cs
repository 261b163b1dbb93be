using Xamarin.Forms;

namespace DailyHoroscopeMobile.Classes
{
    /// <summary>
    /// The place of a banner ad; the phone's renderer fills it with the ad.
    /// </summary>
    public class AdBanner : View
    {
        public enum Sizes
        {
            SmartBannerPortrait
        }

        public Sizes Size { get; set; }
    }
}
