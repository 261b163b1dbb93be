/*
 * Backs the city search page. Each change of the search text runs SearchCommand, which fills
 * SearchCity with the cities whose names start with the trimmed text. Tapping a city runs
 * SelectCityCommand, which writes the city's name into the UserData shared with the details page.
 * StackMainVisible follows SearchCity, so the list shows only when something matched.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DailyHoroscopeMobile.Models;
using Xamarin.Forms;
using static DailyHoroscopeMobile.Models.UserDataModel;

namespace DailyHoroscopeMobile.ViewModel
{
    /// <summary>
    /// Searches the local cities as the user types; choosing one sets the user's city.
    /// </summary>
    public class SelectCityPageViewModel : BaseViewModel
    {
        List<City> searchCity;

        public string TextSearchBox { get; } = "Search your city";
        public string LblCityHeading { get; } = "Cities";
        public bool StackMainVisible => searchCity?.Count > 0;
        public ICommand SearchCommand { get; }
        public ICommand SelectCityCommand { get; }

        public List<City> SearchCity
        {
            get => searchCity;
            set
            {
                searchCity = value;
                OnPropertyChanged();
                // StackMainVisible is computed from SearchCity, so its change has to be raised
                // here by hand.
                OnPropertyChanged(nameof(StackMainVisible));
            }
        }

        public SelectCityPageViewModel(UserData userData)
        {
            // Blank text sets the list to null, which makes StackMainVisible false.
            SearchCommand = new Command<string>(text => SearchCity = string.IsNullOrWhiteSpace(text) ? null : DependencyService.Get<ISQLite>().FindDirection(text.Trim()));
            // Setting City raises PropertyChanged, and the details page view model listens for
            // that.
            SelectCityCommand = new Command<City>(city => userData.City = city.Name);
        }
    }
}
