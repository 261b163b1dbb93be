/*
 * Declares one call that shows an interstitial advertisement.
 */
namespace DailyHoroscopeMobile.Interfaces
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
