/*
 * Shows the travel reading for the house the Moon's sign makes from the user's sign.
 */
using DailyHoroscopeMobile.ViewModel;
using Xamarin.Forms;

namespace DailyHoroscopeMobile.ViewModels
{
    public class TravelviewModel : BaseViewModel
    {
        public string Travelstring { get; } = RashifalviewModel.ReadingForHouse(DependencyService.Get<ISQLite>().GetTravel());
    }
}
