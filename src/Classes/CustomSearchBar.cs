using Xamarin.Forms;

namespace DailyHoroscopeMobile.Classes
{
    /// <summary>
    /// The city search bar; the phone's renderer styles it.
    /// </summary>
    public class CustomSearchBar : SearchBar
    {
    }
}
