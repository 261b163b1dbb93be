/*
 * Lets the user pick a city for a given country from a popup. Each change to the entry text sends
 * a blocking request to the service for matching cities and shows the results in a list. Selecting
 * a city stores it in the shared horoscope model, closes the popup and opens the user details
 * page.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using RestSharp.Serialization;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyHoroscopeMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PagePop : PopupPage
    {

        string CountryName;

         /// <summary>
         /// The placeholders are filled per keystroke, e.g. country "France" and text "Pa" give
         /// "/api/getcities?country=France&amp;cit=Pa".
         /// </summary>
         string GetCitiesURL = Constants.AppConstants.ServiceUrl + "/api/getcities?country=[country]&cit=[cit]";

        
        public PagePop( string country)
        {
            this.CountryName = country;

            InitializeComponent();
        }

      
        private void Entry_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            List<string> citiesList = new List<string>();
            string URL = GetCitiesURL.Replace("[country]", CountryName).Replace("[cit]", EntryCity.Text);
            RestSharp.RestClient client = new RestSharp.RestClient(Constants.AppConstants.ServiceUrl);

            var request = new RestSharp.RestRequest(URL, RestSharp.Method.GET);

            var restresponse = client.Execute(request);
            // With no network or a failed request the list stays as it was.
            if (!restresponse.IsSuccessful)
                return;
            // The body must be a JSON object with a "cities" array; each element's string form
            // becomes one list entry.
            JObject data = JObject.Parse(restresponse.Content);
            foreach (var city in data["cities"])
            {
               
                    citiesList.Add(city.ToString());               
            }
            CityListView.ItemsSource = citiesList;
            // The list frame becomes visible only after the first successful lookup.
            CityListViewFrame.IsVisible = true;

        }

        private void Button_Clicked(object sender, EventArgs e)
        {

        }

        private void RateLater_Clicked(object sender, EventArgs e)
        {
           
        }

        private void Submit_Clicked(object sender, EventArgs e)
        {
          
        }

        private async void CityListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            
            // The selected item is one of the city strings placed in the list above.
            Models.Global.DailyHoroscope.City = ((ListView)sender).SelectedItem.ToString();
            // The popup is closed before the details page is pushed.
            await PopupNavigation.Instance.PopAsync(true);

            await Navigation.PushAsync(new Pages.UserDetailsPage());

        }
    }
}
